/*
 * Replaces a bitmap font with the bundled Tahoma resource when the text contains Thai characters,
 * and keeps the original material's style suffix if a matching Tahoma material exists; any other
 * text keeps its font unchanged.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services
{
	public class FontFallbackService
	{
		public BitmapFontData GetFontForText(string text, BitmapFontData fontData)
		{
			if (doesContainsThaiSymbols(text) == true)
			{
				string tahomaPath = "Fonts/Tahoma/Tahoma";

				Font font = Resources.Load<Font>(tahomaPath);
				Material material = getFontMaterial(tahomaPath, fontData);

				return new BitmapFontData()	{ Font = font, Material = material };
			}

			return fontData;
		}

		private bool doesContainsThaiSymbols(string text)
		{
			foreach (char c in text)
			{
				// U+0E00 to U+0E7F is the Unicode Thai block, and a single match is enough.
				if (c >= 0x0E00 && c <= 0x0E7F)
				{
					return true;
				}
			}
			return false;
		}

		private Material getFontMaterial(string path, BitmapFontData baseBitmapFontData)
		{
			// Removes the font name from the front of the material name. For example, font Arial
			// with material Arial_Shadow gives _Shadow, so Fonts/Tahoma/Tahoma_Shadow is tried.
			// The material name must be at least as long as the font name, or Substring throws.
			string baseMaterialNameSufix = baseBitmapFontData.Material.name.Substring(baseBitmapFontData.Font.name.Length);

			Material material = Resources.Load<Material>(path + baseMaterialNameSufix);

			if (material != null)
			{
				return material;
			}

			return baseBitmapFontData.Material;
		}
	}
}
