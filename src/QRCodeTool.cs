/*
 * Renders a string as a QR code texture with ZXing at the requested pixel size, using UTF-8 and a
 * one-module margin. The texture is kept for GetQRimage, which returns null until EncodeQRCode has
 * run.
 */
using System.Collections.Generic;
using UnityEngine;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

public class QRCodeTool
{
	private Texture2D qrImage;

	public void EncodeQRCode(string code, Vector2 size)
	{
		int w = (int)size.x, h = (int)size.y;
		Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>
		{
			{ EncodeHintType.CHARACTER_SET, "UTF-8" },
			{ EncodeHintType.MARGIN, 1 }
		};
		BitMatrix matrix = new QRCodeWriter().encode(code, BarcodeFormat.QR_CODE, w, h, hints);
		Texture2D texture = new Texture2D(w, h);
		for (int y = 0; y < h; y++)
			for (int x = 0; x < w; x++)
				texture.SetPixel(x, h - 1 - y, matrix[x, y] ? Color.black : Color.white);
		texture.Apply();
		qrImage = texture;
	}

	public Texture2D GetQRimage()
	{
		return qrImage;
	}
}
