/*
 * Loads a key=value vocabulary text asset for a language and answers text lookups from it.
 * Initialize picks the asset through GetDictionary and fills a fresh map in LoadDictionary. It
 * then records the language and raises LanguageChanged. HasIDS and GetIDS read that map, so
 * Initialize must run first.
 */
using Assets.Scripts.Billiards.App.Services.Assets;
using System;
using System.Collections.Generic;
using Billiards;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Controllers.Vocabulary;
using Assets.Scripts.Billiards.Modules.Lobby.Avatars.Services;

namespace Assets.Scripts.Billiards.App.Services
{
	public class VocabularyService : IVocabularyService
	{
		private Dictionary<string, string> languagesMappings;
		private Dictionary<string, string> availableLanguages;
		private string currentLanguage;
		
		[Inject]
		public IAssetsRepository AssetsRepository { get;set; }
		
		public VocabularyService()
		{
			// Keyed by the part of a language code before '_'; any other language falls back to
			// en_us.
			availableLanguages = new Dictionary<string, string>
			{
				{"en","en_us"},
				{"pl","pl_pl"}
			};
		}
		
		public event Action<string> LanguageChanged;

		public string CurrentLanguage { 
			get{ 
				return currentLanguage;
			} 
		}
		
		public void Initialize(string language)
		{
			languagesMappings = new Dictionary<string, string>();
			LoadDictionary(language);
			currentLanguage = language;

			if(LanguageChanged != null)
				LanguageChanged(language);

		}
		
		public bool HasIDS(string ids)
		{
			return languagesMappings.ContainsKey(ids);
		}
		
		public string GetIDS(string ids)
		{
			if(languagesMappings.ContainsKey(ids))
			{
				return languagesMappings[ids];
			}
			// A missing key returns the key itself, so untranslated text shows its id.
			return ids;
		}
		
		private void LoadDictionary(string language)
		{
			var dictionary = GetDictionary(language);
			if (dictionary != null)
			{

				var avatarNames = AvatarNames.Instance.Names;
                var splits = dictionary.text.Split(new [] {'\n'});
				foreach (var line in splits)
				{
					var lineSplits = line.Split(new[] {'='});
					
					// Lines without exactly one '=' are skipped, including blank lines and values
					// that contain '='.
					if(lineSplits.Length == 2)
					{

						// A #avatarname value is replaced by an avatar name, chosen by the key's
						// last two characters: e.g. a key ending in "07" gives avatarNames[7].
						// Int32.Parse throws if those characters are not digits. Other values keep
						// their text, with each literal \n turned into a line break.
						if (lineSplits[1].Contains("#avatarname"))
						{

							var avatarIndex = Int32.Parse(lineSplits[0].Substring(lineSplits[0].Length - 2));
							if(avatarIndex >= 0 && avatarIndex <= 98)
								languagesMappings[lineSplits[0]] = avatarNames[avatarIndex];
							else
								Debug.LogError("Avatar index out of range. Prefer to change value in 'avatar_names.json' file.");

						}
						else
							languagesMappings[lineSplits[0]] = lineSplits[1].Replace("\\n", "\n");
					}
				}
			}
		}
		
		
		private TextAsset GetDictionary(string language)
		{
			// E.g. "PL_pl" becomes "pl_pl", whose prefix "pl" selects vocabulary_pl_pl; "de_DE"
			// has no entry and keeps vocabulary_en_us.
			var values = language.ToLower().Split(new[] { '_' });
			var shortLanguage = values[0];

			var assetDictionaryName = "vocabulary_en_us";
			if(availableLanguages.ContainsKey(shortLanguage))
			{
				assetDictionaryName = "vocabulary_" + availableLanguages[shortLanguage]; 
			}
			
			var dictionary = AssetsRepository.GetByName<TextAsset>("Languages/" + assetDictionaryName);
			// If the chosen asset is missing, en_us is tried; if that fails too, null is returned
			// and nothing is loaded.
			if(dictionary == null)
			{
				dictionary = AssetsRepository.GetByName<TextAsset>("Languages/vocabulary_en_us");
			}
			return dictionary;
		}
	}
}
