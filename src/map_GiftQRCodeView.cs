/*
 * Shows a 512x512 QR code for a given string. setQRcode starts creatQRCode by name, and
 * creatQRCode asks the tool to encode and then polls each frame until an image is available. The
 * poll has no limit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class map_GiftQRCodeView : map_baseBackView
{
    public RawImage QRCodeimage;
    private QRCodeTool qrCodeTool;
    public override void View_Init()
    {
        base.View_Init();
        qrCodeTool = new QRCodeTool();
    }
    public override void View_Disable()
    {
        base.View_Disable();
    }
    public void setQRcode(string code)
    {
        // Started with the string overload, which makes the coroutine stoppable by name.
        StartCoroutine("creatQRCode", code);
    }

    public IEnumerator creatQRCode(string code)
    {
        qrCodeTool.EncodeQRCode(code, new Vector2(512, 512));
        while (true)
        {
            if (qrCodeTool.GetQRimage() != null)
            {
                QRCodeimage.texture = qrCodeTool.GetQRimage();
                break;
            }
            yield return 0;
        }

        yield return 0;
    }
}
