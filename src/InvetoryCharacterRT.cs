/*
 * Renders the local player's UI character camera into a RenderTexture sized to this RawImage and
 * shows it in the image. Player.localPlayer must exist when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvetoryCharacterRT : MonoBehaviour
{

    RawImage rawImage;
    RenderTexture rt;
    void Start()
    {
        rawImage = GetComponent<RawImage>();
        Camera c = Player.localPlayer.GetComponentInChildren<UICharacterCamera>().GetComponent<Camera>();
        Rect r = RectTransformUtility.PixelAdjustRect(GetComponent<RectTransform>(), GetComponentInParent<Canvas>());
        // The size comes from the pixel-adjusted rect, so it matches the image's real pixel size
        // on its canvas; 24 is the depth buffer bit count.
        rt = new RenderTexture((int)r.width, (int)r.height, 24);
        Debug.Log(r.width);
        Debug.Log(r.height);
        c.targetTexture = rt;
         
        rawImage.texture = rt;
    }

    void OnDestroy()
    {
        // The texture is created here, so it is released here when the image goes away.
        Destroy(rt);
    }
}
