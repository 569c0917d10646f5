/*
 * Extension on WWW that reports whether the response's content type is an image other than a GIF.
 */
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
	public static class WWWHelper
	{
		public static bool IsStaticImage(this WWW www)
		{
			string contentType = www.responseHeaders["CONTENT-TYPE"];
			// Checked before the image test, so "image/gif" gives false. "image/png" gives true
			// and "text/html" gives false. Both comparisons are case-sensitive.
			if (contentType.EndsWith("gif"))
			{
				return false;
			}
			if (contentType.StartsWith("image/"))
			{
				return true;
			}
			return false;
		}
	}
}
