/*
 * Reloads global feature availability from the injected JSON. The model is cleared first, then
 * each key under the features field is added as enabled when its value is 1. FeaturesParsedSignal
 * fires after all keys are added.
 */
using strange.extensions.command.impl;

using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.Modules.Lobby.Commands
{
	public class ParseFeaturesConfigCommand : Command
	{
		[Inject]
		public JSON JsonData { get; set; }

		[Inject]
		public FeaturesAvailabilityModel FeaturesAvailabilityModel { get; set; }

		[Inject]
		public FeaturesParsedSignal FeaturesParsedSignal { get; set; }

		public override void Execute ()
		{
			FeaturesAvailabilityModel.ClearGlobalAvailability();

			// Without the features field the model stays empty and no signal is dispatched.
			if (!JsonData.HasField(FeaturesAvailabilityModel.FeaturesFieldName))
			{
				return;
			}

			var features = JsonData[FeaturesAvailabilityModel.FeaturesFieldName];

			foreach (string featureName in features.keys)
			{
				FeaturesAvailabilityModel.AddFeature(featureName, features.GetField(featureName).n == 1);
			}

			FeaturesParsedSignal.Dispatch();
		}
	}
}
