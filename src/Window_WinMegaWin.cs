/*
 * Mega-win version of the same popup: the same float[] parameters and texture cycling, a longer
 * count-up, and a hide 7 seconds after showing.
 */
using System.Collections;
using UnityEngine;

public class Window_WinMegaWin : WindowBase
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
		return EGameWindow.wnd_mega_win;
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

    public override void OnWindowShow(){
        base.OnWindowShow();
        StartCoroutine(hideDelayed());
    }

    IEnumerator hideDelayed()
    {
        yield return new WaitForSeconds(0.6f);

        // 5 s plus the multiplier's position between the limits, capped at 1 above: with limits 10
        // and 30, 20 gives 5.5 s and 50 gives 6 s. Below the lower limit there is no cap, so 0
        // gives 4.5 s.
        float duration = 5f + ((totalBetMul - limitBattom) / (limitTop - limitBattom) > 1 ? 1 : ((totalBetMul - limitBattom) / (limitTop - limitBattom)) * 1);

        print(duration);

        TweenValue tv = TweenValue.BeginUILabel(moneyLabel, moneyLabel.transform, duration, 0, winAmount, "{0:0}");
        tv.callWhenFinished = "OnEndTweenMoney";
        tv.eventReceiver = gameObject;

        // Timeline: 0.6 + 5.8 + 0.6 = 7.0 s from show to hide, longer than the 5 to 6 s count-up.
        yield return new WaitForSeconds(5.8f);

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
