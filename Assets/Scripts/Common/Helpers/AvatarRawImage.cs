/*
 * A raw image for avatars that crops a texture to its centred square and writes a second UV set
 * across its quad. SetCenterTexture picks a UV rect covering the middle square of the texture.
 * OnPopulateMesh builds the base mesh first and then assigns corner coordinates in uv1, separate
 * from the cropped main UVs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Assets.Scripts.Common.Helpers
{
	public class AvatarRawImage : RawImage
	{
		public void SetCenterTexture(Texture texture)
		{
			// A null texture changes nothing, so the previous texture and UV rect stay.
			if (texture != null)
			{
				if (texture.width > texture.height)
				{
					// Wide texture: the visible width fraction is height over width, centred
					// horizontally. For example, 200x100 gives x 0.25 and width 0.5.
					float singlePart = (float)texture.height / (float)texture.width;
					float otherParts = 1f - singlePart;
					uvRect = new Rect(otherParts / 2, 0, singlePart, 1);
				}
				else if (texture.height > texture.width)
				{
					// Tall texture: the same crop applied vertically. For example, 100x400 gives y
					// 0.375 and height 0.25.
					float singlePart = (float)texture.width / (float)texture.height;
					float otherParts = 1f - singlePart;
					uvRect = new Rect(0, otherParts / 2, 1, singlePart);
				}
				else
				{
					uvRect = new Rect(0, 0, 1, 1);
				}
				this.texture = texture;
			}
		}
		
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			base.OnPopulateMesh(vh);

			// Reads the quad's triangle vertex stream so that each corner's uv1 can be set to a 0
			// to 1 coordinate that ignores the cropped uvRect.
			List<UIVertex> vertexCash = new List<UIVertex>();
			vh.GetUIVertexStream(vertexCash);

			UIVertex temp = vertexCash[0];
			temp.uv1 = new Vector2(0, 0);
			vh.SetUIVertex(temp,0);

			temp = vertexCash[1];
			temp.uv1 = new Vector2(0, 1);
			vh.SetUIVertex(temp,1);

			temp = vertexCash[2];
			temp.uv1 = new Vector2(1, 1);
			vh.SetUIVertex(temp,2);

			temp = vertexCash[3];
			temp.uv1 = new Vector2(1, 1);
			vh.SetUIVertex(temp,2);

			temp = vertexCash[4];
			temp.uv1 = new Vector2(1, 0);
			vh.SetUIVertex(temp,3);

			temp = vertexCash[5];
			temp.uv1 = new Vector2(0, 0);
			vh.SetUIVertex(temp,0);
		}
	}
}
