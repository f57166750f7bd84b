/*
 * Popup that displays a banner image and opens its link when clicked. Init gives the texture its
 * own material, sizes it to the image and places the close button at the image's top-right corner;
 * closing destroys that texture and material.
 */
using UnityEngine;

public class Window_Banner : WindowBase {
	public UITexture bannerTexture;
	public UIButton buttonClose;
	private Banner banner;

	public override EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_banner;
	}
	
	public override void Init(object init_params)
	{
		if (init_params != null && init_params is Banner) 
		{
			this.banner = (init_params as Banner);
			bannerTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			this.bannerTexture.material.mainTexture = banner.texture;
			this.bannerTexture.MakePixelPerfect();			
			Vector2 texSize = new Vector2( banner.texture.width, banner.texture.height);
			
			Vector3 pos = buttonClose.transform.localPosition;
			// Half the texture size is the corner offset from a centered image, so a 600 by 400
			// banner puts the button at (300, 200).
			pos.x = texSize.x * 0.5f;
			pos.y = texSize.y * 0.5f;
			buttonClose.transform.localPosition = pos;
		}
	}

    void OnBannerClick() {
        if (this.banner != null && string.IsNullOrEmpty(this.banner.url) == false) {
            // Opens the link, then closes the window; with no URL the click is ignored.
            Application.OpenURL(this.banner.url);
            hide();
        }
    }
	
	public override void OnWindowClose()
	{
		// Both the texture and the material are destroyed immediately on close; the texture
		// belongs to the Banner object, so it must not be used afterwards.
		DestroyImmediate(this.bannerTexture.material.mainTexture);
		DestroyImmediate(this.bannerTexture.material);
	} 
}
