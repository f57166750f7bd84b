/*
 * Big-win popup that counts a label up to the win amount while cycling a material through a list
 * of textures. Init expects float[] {win, bet multiplier, lower limit, upper limit} and closes the
 * window on anything else. OnWindowShow starts a timed sequence that runs the count-up, plays the
 * open sound and hides the window 7 seconds after it is shown.
 */
using System.Collections;
using UnityEngine;

public class Window_WinBigWin : WindowBase
{
    public GameObject moneyLabel;
    private float winAmount;

    private float totalBetMul;
    private float limitBattom;
    private float limitTop;

    public Texture2D[] textures;
    public Material mat;

    private int texCount = 0;

    public override EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_big_win;
	}

	internal override bool CanShowBanner()
	{
		return false;
	}

	public override void Init(object init_params)
	{
        if (init_params == null || !(init_params is float[])) {
            hide();
            return;
        }

        float[] prms = (float[]) init_params;
        winAmount = prms[0];
        totalBetMul = prms[1];
        limitBattom = prms[2];
        limitTop = prms[3];

        StartCoroutine(textureAnim());
    }

    public override void OnWindowShow(){
        base.OnWindowShow();
        StartCoroutine(hideDelayed());
    }

    /// <summary>
    /// Loops forever at 0.1 s per frame and wraps to 0 after the last texture; texCount is kept
    /// between runs.
    /// </summary>
    IEnumerator textureAnim() {
        while(true){
            mat.mainTexture = textures[texCount];
            texCount++;
            if(texCount == textures.Length){
                texCount = 0;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator hideDelayed()
    {
        yield return new WaitForSeconds(0.6f);

        // 3 s plus up to 2 s, by where the multiplier lies between the limits: with limits 10 and
        // 30, a multiplier of 20 gives 3 + 0.5 × 2 = 4 s. There is no clamp, so 40 gives 6 s.
        float duration = 3f + (totalBetMul - limitBattom) / (limitTop - limitBattom) * 2;

        print(duration);

        TweenValue tv = TweenValue.BeginUILabel(moneyLabel, moneyLabel.transform, duration, 0, winAmount, "{0:0}");
        tv.callWhenFinished = "OnEndTweenMoney";
        tv.eventReceiver = gameObject;

        // Timeline: 0.6 + 2.4 + 3.4 + 0.6 = 7.0 s from show to hide.
        yield return new WaitForSeconds(2.4f);
        SoundManager.PlayFX(sound_name_open);

        yield return new WaitForSeconds(3.4f);

        yield return new WaitForSeconds(0.6f);

        hide();
    }

    void OnEndTweenMoney(){
        if (moneyLabel != null)
        {
            // The final text shows up to two decimals, replacing the tween's whole-number format.
            moneyLabel.GetComponent<UILabel>().text = string.Format("{0:0.##}", winAmount);
        }
    }

	/// <summary>
	/// Overridden empty so the back action does nothing during the popup.
	/// </summary>
	public override void OnBack(){
		
	}
}
