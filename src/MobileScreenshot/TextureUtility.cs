using UnityEngine;

namespace MobileScreenshot
{
	public static class TextureUtility
	{
		public static Texture2D CreateTexture(int width, int height, TextureFormat format, bool mipmap)
		{
			return new Texture2D(width, height, format, mipmap);
		}

		/// <summary>
		/// the screen size, scaled down to fit in the target size
		/// </summary>
		public static Vector2 GetFitScreenshotSize(Vector2 targetSize)
		{
			Vector2 screenSize = new Vector2(Screen.width, Screen.height);
			float scale = Mathf.Min(1f, Mathf.Min(targetSize.x / screenSize.x, targetSize.y / screenSize.y));
			return screenSize * scale;
		}

		/// <summary>
		/// a copy of the source at the target size
		/// </summary>
		public static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
		{
			Texture2D result = CreateTexture(targetWidth, targetHeight, TextureFormat.RGB24, false);
			for (int y = 0; y < targetHeight; y++)
			{
				for (int x = 0; x < targetWidth; x++)
				{
					result.SetPixel(x, y, source.GetPixelBilinear((x + 0.5f) / targetWidth, (y + 0.5f) / targetHeight));
				}
			}
			result.Apply();
			return result;
		}

		/// <summary>
		/// the logo blended onto the source at the anchor
		/// </summary>
		public static Texture2D CombineTexture(Texture2D source, Texture2D logo, TextAnchor anchor, float alpha)
		{
			if (logo == null)
			{
				return source;
			}
			// TextAnchor runs Upper Left, Center, Right, then Middle, then Lower; textures run from the bottom
			int column = (int)anchor % 3;
			int row = (int)anchor / 3;
			int startX = (source.width - logo.width) * column / 2;
			int startY = (source.height - logo.height) * (2 - row) / 2;
			for (int y = 0; y < logo.height; y++)
			{
				for (int x = 0; x < logo.width; x++)
				{
					Color logoColor = logo.GetPixel(x, y);
					Color color = Color.Lerp(source.GetPixel(startX + x, startY + y), logoColor, logoColor.a * alpha);
					source.SetPixel(startX + x, startY + y, color);
				}
			}
			source.Apply();
			return source;
		}
	}
}
