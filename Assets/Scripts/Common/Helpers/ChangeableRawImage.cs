/*
 * RawImage subclass that shows a texture cropped to a centred square and writes corner coordinates
 * into the second UV channel of its quad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Common.Helpers
{
    public class ChangeableRawImage : RawImage
    {
        /// <summary>
        /// Fits uvRect to a centred square of the texture. For 200x100 the ratio is 0.5, giving the
        /// rect (0.25, 0, 0.5, 1), which keeps the middle half of the width. A null texture leaves
        /// both rect and texture unchanged.
        /// </summary>
        public void SetCenterTexture(Texture texture)
        {
            if (texture != null)
            {
                if (texture.width > texture.height)
                {
                    var ratio = texture.height / ((float)texture.width);
                    var uv = 1 - ratio;
                    uvRect = new Rect(uv / 2, 0, ratio, 1);
                }
                else if (texture.height > texture.width)
                {
                    var ratio = texture.width / ((float)texture.height);
                    var uv = 1 - ratio;
                    uvRect = new Rect(0, uv / 2, 1, ratio);
                }
                else
                {
                    uvRect = new Rect(0, 0, 1, 1);
                }
                this.texture = texture;
            }

        }

        /// <summary>
        /// The base RawImage quad has four vertices, and its stream lists six in triangle order 0,
        /// 1, 2, 2, 3, 0. So l[3] and l[5] repeat vertices 2 and 0, and each quad vertex gets uv1
        /// of its corner: (0,0), (0,1), (1,1), (1,0).
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            base.OnPopulateMesh(vh);
            var l = new List<UIVertex>();
            vh.GetUIVertexStream(l);

            var vertex = l[0];
            vertex.uv1 = new Vector2(0f, 0f);
            vh.SetUIVertex(vertex, 0);
			
			vertex = l[1];
            vertex.uv1 = new Vector2(0f, 1f);
            vh.SetUIVertex(vertex, 1);
			
			vertex = l[2];
            vertex.uv1 = new Vector2(1f, 1f);
            vh.SetUIVertex(vertex, 2);
			
			vertex = l[3];
            vertex.uv1 = new Vector2(1f, 1f);
            vh.SetUIVertex(vertex, 2);

			vertex = l[4];
            vertex.uv1 = new Vector2(1f, 0f);
            vh.SetUIVertex(vertex, 3);
			
			vertex = l[5];
            vertex.uv1 = new Vector2(0f, 0f);
            vh.SetUIVertex(vertex, 0);
        }
    }
}
