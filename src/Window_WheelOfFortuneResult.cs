/*
 * Shows the prize after a wheel spin, from a string dictionary passed to Init. "texture" picks a
 * material for a static picture, "anim" swaps the sprite atlas and attaches a frame animation and
 * an atlas downloader, and "text" sets the description. wheel_again spends 10 crystals to replay,
 * or opens the add-gems window when fewer are held. on_button_ok just closes. Both set
 * windowData.returnParametrs: true for ok, false for a replay.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using OnePF;
using UnityEngine;

public class Window_WheelOfFortuneResult : WindowBase
{
    public UILabel labelWinDescription;

    public UISprite spriteWin;
    public UITexture textureWin;
    public Material crystal;
    public Material gift;
    public Material gold;

    public UIAtlas bonus_anim;
    public UIAtlas wild_anim;
    public UIAtlas scatt_anim;

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_win_wheel_fortune;
    }

    internal override bool CanShowBanner()
    {
        return true;
    }

    public override void Init(object init_params)
    {
        // Any other parameter type leaves the window showing its default content.
        if (init_params == null || !(init_params is Dictionary<string , string>))
        {
            return;
        }

        Dictionary<string, string> data = (Dictionary<string, string>) init_params;

        if (data.ContainsKey("texture"))
        {
            spriteWin.enabled = false;

            // An unknown texture key keeps the current material, but the sprite is still hidden
            // and the scale still doubled.
            switch (data["texture"])
            {
                case "wheel_gold":
                    textureWin.material = gold;
                    break;
                case "wheel_gift":
                    textureWin.material = gift;
                    break;
                case "wheel_crystal":
                    textureWin.material = crystal;
                    break;
            }

            textureWin.MakePixelPerfect();
            // After MakePixelPerfect sets the native size, x and y are doubled and z is set to 1.
            textureWin.transform.localScale = new Vector3(textureWin.transform.localScale.x * 2, textureWin.transform.localScale.y * 2, 1);
        }

        if (data.ContainsKey("anim"))
        {
            UICachedAtlasDownloader loader = spriteWin.gameObject.AddComponent<UICachedAtlasDownloader>();
            string prefix = string.Empty;
            // An unmatched anim value leaves the atlas unchanged and the prefix empty.
            if (data["anim"] == "bonus")
            {
                spriteWin.atlas = bonus_anim;
                spriteWin.spriteName = "a_bonus_01";
                prefix = "a_bonus_";
            }
            if (data["anim"] == "scatter")
            {
                spriteWin.atlas = scatt_anim;
                spriteWin.spriteName = "a_scatter_01";
                prefix = "a_scatter_";
            }
            if (data["anim"] == "wild")
            {
                spriteWin.atlas = wild_anim;
                spriteWin.spriteName = "a_wild_01";
                prefix = "a_wild_";
            }

            UISpriteAnimation anim = spriteWin.gameObject.AddComponent<UISpriteAnimation>();
            // The animation runs at 15 frames per second through sprites named with this prefix,
            // such as a_bonus_01.
            anim.namePrefix = prefix;
            anim.framesPerSecond = 15;
            anim.interval = 0;

            textureWin.enabled = false;
            loader.Download();
        }

        if (data.ContainsKey("text"))
        {
            labelWinDescription.text = data["text"];
        }
    }

    private void wheel_again()
    {
        windowData.returnParametrs = false;
        // Exactly 10 crystals is enough; the check comes before the deduction.
        if (World.player.get_crystals_count() < 10)
        {
            WindowManager.show_modal_window(EGameWindow.wnd_add_gems, null, null);
        }
        else
        {
            World.player.update_crystals_count(-10);
            hide();
            // The window is hidden before the replay starts.
            GUIWheelOfFortuneHandler.Replay();
        }
    }

    private void on_button_ok()
    {
        windowData.returnParametrs = true;
        hide();
    }
}
