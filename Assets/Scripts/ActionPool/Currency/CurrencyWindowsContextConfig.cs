/*
 * Registers the currency window feature with a StrangeIoC MVCS context. MapBindings works in three
 * steps, in order: it binds three signals, then binds the window managers, CurrencyService and
 * CurrencyPanelsFactory, then maps signals to commands. Every bound signal and model is a
 * cross-context singleton, so other contexts share these instances. Four different signals all
 * lead to the same cache reset command.
 */
using Assets.Scripts.ActionPool.Currency.Commands;
using Assets.Scripts.Billiards.App.Context;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.ActionPool.Currency.Signals;
using Assets.Scripts.ActionPool.Currency.CurrencyWindow;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using Assets.Scripts.Billiards.App.Analytics;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Signals;

namespace Assets.Scripts.ActionPool.Currency
{
	public class CurrencyWindowsContextConfig : AbstractContextConfigurator
	{

		public CurrencyWindowsContextConfig()
		{
		}

		public override void MapBindings(MVCSContext context)
		{  
			this.BindSignals(context.injectionBinder);
			this.InjectModels(context.injectionBinder);
			this.MapCommands(context.commandBinder);
		}

		// Bind some model specific signals
		private void BindSignals(ICrossContextInjectionBinder injectionBinder)
		{
			// With ToSingleton().CrossContext(), every context that injects these signals gets one
			// shared instance, so a dispatch from any context reaches the commands mapped below.
			injectionBinder.Bind<OpenCurrencyWindowSignal>().ToSingleton ().CrossContext ();
            injectionBinder.Bind<OnCurrencyConvertResultSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ResetCachedCurrencyWindowsSignal>().ToSingleton().CrossContext();
        }

		private void InjectModels(ICrossContextInjectionBinder injectionBinder)
		{
            injectionBinder.Bind<NotEnoughCurrencyWindowManager>().ToSingleton().CrossContext();
            injectionBinder.Bind<OfferCurrencyWindowManager>().ToSingleton().CrossContext();
            injectionBinder.Bind<CurrencyService>().ToSingleton().CrossContext();
            injectionBinder.Bind<CurrencyPanelsFactory>().ToSingleton().CrossContext();
        }

		private void MapCommands(ICommandBinder commandBinder)
		{
            commandBinder.Bind<OpenCurrencyWindowSignal >().To<OpenCurrencyWindowCommand>();
			commandBinder.Bind<OnCurrencyConvertResultSignal>().To<OnCurrencyConvertResultCommand>();
            // Table start, any chips or gold count change, and an explicit
            // ResetCachedCurrencyWindowsSignal all run ResetCurrencyWindowsCacheCommand.
            commandBinder.Bind<TableStartSignal>().To<ResetCurrencyWindowsCacheCommand>();
            commandBinder.Bind<GamechipsCountChangedSignal>().To<ResetCurrencyWindowsCacheCommand>();
            commandBinder.Bind<GoldCountChangedSignal>().To<ResetCurrencyWindowsCacheCommand>();
            commandBinder.Bind<ResetCachedCurrencyWindowsSignal>().To<ResetCurrencyWindowsCacheCommand>();
        }
	}
}
