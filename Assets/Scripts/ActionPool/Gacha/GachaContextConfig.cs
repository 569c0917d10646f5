using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.ActionPool.Equipment;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.ActionPool.Gacha {
	/// <summary>
	/// Binds GachaConfigModel as a cross-context singleton. This happens in BindSignals even
	/// though it is a model. The purchase reply runs BuyGachaResponseCommand.
	/// </summary>
	public class GachaContextConfig : AbstractContextConfigurator {
		public override void MapBindings(MVCSContext context) {  
			BindSignals(context.injectionBinder);
			InjectModels(context.injectionBinder);
			MapCommands(context.commandBinder);
			AddComandBinding<OnBuyGachaBoxSignal, BuyGachaResponseCommand>(context);
		}

		private void BindSignals(ICrossContextInjectionBinder injectionBinder) {
			injectionBinder.Bind<GachaConfigModel>().ToSingleton().CrossContext();
		}

		private void InjectModels(ICrossContextInjectionBinder injectionBinder) {
		}

		private void MapCommands(ICommandBinder commandBinder) {
		}
	}
}
