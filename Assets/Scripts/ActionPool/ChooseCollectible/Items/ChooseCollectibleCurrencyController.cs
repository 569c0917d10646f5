/*
 * Shows one currency pack tile and routes its button either to a native store purchase or to a
 * virtual-payment purchase. Tiles whose id contains "gem" also listen to every player-info reply.
 * An error reply starts a looping glow pulse, and any other reply dispatches the shared stop
 * signal, which pauses the glow on every tile that started one.
 */
using System;
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.ActionPool.ChooseCollectible.Generators;
using Assets.Scripts.Billiards.App.Services.VirtualPayment;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using DG.Tweening.Plugins.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ChooseCollectible.Items
{
	public class ChooseCollectibleCurrencyController : StrangeBehaviour, INotEnoughCurrencyAnimationHandler
	{
		
		[Inject]
		public IVirtualPaymentService PaymentService { get; set; }
		
		[Inject]
		public AnalyticsEvents AnalyticsEvents { get; set; }
		
		[Inject]
		public INativeShopService NativeShopService { get;  set; }

		[Inject]
		public StopNotEnoughCurrencyAnimationSignal StopNotEnoughCurrencyAnimationSignal { get; set; }
		
		[Inject]
		public OnLoadPlayerInfoSignal OnLoadPlayerInfoSignal { get; set; }
		
		[SerializeField]
		private Image Icon;
		
		[SerializeField]
		private Image Glow;
	
		[SerializeField]
		private GameObject CostIcon;

		[SerializeField]
		private Button Button;

		[SerializeField]
		private Text Cost;

		private Sequence glowAnimation;

		private string itemId;

		/// <summary>
		/// Must run before Start and OnDestroy, because both call Contains on itemId. With
		/// ShowCostIcon, a cost of "100" is shown as "x100"; otherwise the raw cost is shown and
		/// the cost icon is hidden.
		/// </summary>
		public void Init(CurrencyItem item)
		{
			Icon.sprite = item.Icon;
			Button.interactable = item.Interactable;
			itemId = item.ItemId;
			
			if (item.ShowCostIcon)
			{
				Cost.text = "x" + item.Cost;
			}
			else
			{
				Cost.text = item.Cost;
				CostIcon.SetActive(false);
			}

			if (item.IsPayment)
			{
				Button.onClick.AddListener(Payment);
			}
			else
			{
				Button.onClick.AddListener(BuyItem);
			}
		}

		private void InitGlowAnim()
		{
			// The float Random.Range returns a value from 0.5 to 1.2, so one fade-in plus fade-out
			// cycle lasts 0.5 to 1.2 seconds. For example, a multiplier of 1 gives 0.4 + 0.6 = 1.0
			// s.
			float growTimeMultiplier = UnityEngine.Random.Range(0.5f, 1.2f);

			glowAnimation = DOTween.Sequence();
			glowAnimation.Append(Glow.DOFade(0.5f, 0.4f * growTimeMultiplier));
			glowAnimation.Append(Glow.DOFade(0f, 0.6f * growTimeMultiplier));
			// A loop count of -1 repeats forever; the sequence is built paused and is only played
			// by StartNotEnoughAnimation.
			glowAnimation.SetLoops(-1);

			glowAnimation.Pause();
		}

		protected override void OnDestroy()
		{
			Button.onClick.RemoveListener(BuyItem);
			glowAnimation.Kill();

			if (StopNotEnoughCurrencyAnimationSignal != null)
			{
				StopNotEnoughCurrencyAnimationSignal.RemoveListener(StopNotEnoughAnimation);
			}

			if (itemId.Contains("gem") && OnLoadPlayerInfoSignal != null)
			{
				OnLoadPlayerInfoSignal.RemoveListener(OnPlayerInfo);
			}
			base.OnDestroy();
		}
		
		
		private void BuyItem()
		{
			PaymentService.BuyCurrencyItem((itemId));
		}

		private void Payment()
		{
			NativeShopService.Buy(itemId);
		}

		protected override void Start()
		{
			base.Start();
			InitGlowAnim();

			if (itemId.Contains("gem"))
			{
				OnLoadPlayerInfoSignal.AddListener(OnPlayerInfo);
			}
		}


		private void OnPlayerInfo(string msg)
		{
			if (msg.Contains("error"))
			{
				StartNotEnoughAnimation();
			}
			else
			{
				StopNotEnoughCurrencyAnimationSignal.Dispatch();
			}
		}

		public void StartNotEnoughAnimation()
		{
			if (!glowAnimation.IsPlaying())
			{
				glowAnimation.Play();
			}

			// Every start subscribes the stop handler, so the next stop signal pauses this tile's
			// glow.
			StopNotEnoughCurrencyAnimationSignal.AddListener(StopNotEnoughAnimation);
		}

		public void StopNotEnoughAnimation()
		{
			glowAnimation.Pause();
			// Pausing can leave the glow mid-fade, so its alpha is forced to 0 to hide it.
			Glow.color = new Color(1, 1, 1, 0);
		}

	}
}
