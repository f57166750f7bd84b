/*
 * Drives a pull-handle sprite. Pressing and dragging down picks a frame from the handle atlas by
 * drag distance, and releasing plays the frames back up; a release that starts beyond frame 3
 * triggers UISlotController.instance.Spin. AutoPullHandel plays a full pull and release without
 * input. Slot controller events toggle isEnabled, and StopAllCoroutines before each animation
 * keeps only one coroutine moving the handle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HandelAnimationCotroller : MonoBehaviour
{
    /// <summary>
    /// The lambdas are kept in fields so that OnDestroy can remove the same delegate instances from
    /// the static events.
    /// </summary>
    void Start()
    {
        onStopHandler = () =>
        {
            if (!UISpinButton.AutoMode) isEnabled = true;
        };
        onSpinHandler = () =>
        {
            isEnabled = false;
        };
        onSpinCancelHandler = () =>
        {
            isEnabled = true;
        };
        UISlotController.OnStopEvent += onStopHandler;
        UISlotController.OnSpinEvent += onSpinHandler;
        UISlotController.OnSpinCancelEvent += onSpinCancelHandler;
        mySprite = GetComponent<UISprite>();
    }
    [HideInInspector]
    public bool pulledFarEnught = false;
    public UIAtlas handleAtlas;
    Vector3 pos;
    int handlePos;
    bool isDown;
    UISprite mySprite;
    bool isEnabled = true;
    UISlotController.Event onStopHandler;
    UISlotController.Event onSpinHandler;
    UISlotController.Event onSpinCancelHandler;
    public void StartMouseFollow()
    {
        SoundManager.PlayFX("HandlePull");
        pos = Input.mousePosition;
        StartCoroutine(MouseFollowCoroutine());
    }
    public void ReleaseHandle()
    {
        SoundManager.PlayFX("HandelRelease");

        StopAllCoroutines();
        StartCoroutine(handelAnimation(true));
    }
    public void AutoPullHandel()
    {
        SoundManager.PlayFX("HandlePull");

        StopAllCoroutines();
        StartCoroutine(handelAnimation(isUp: false, after: () =>
        {
            SoundManager.PlayFX("HandelRelease");

            StartCoroutine(handelAnimation(true));
        }));
    }
    IEnumerator MouseFollowCoroutine()
    {
        if (isDown)
        {
            pulledFarEnught = false;
            while (true)
            {
                // A 270-pixel drag spans the whole sprite list. With 20 sprites, a 135-pixel drag
                // gives frame 10.
                float len = Vector3.Distance(pos, Input.mousePosition) / 270 * handleAtlas.spriteList.Count;
                Vector3 vec = (pos - Input.mousePosition);
                // Positive y means the pointer is below the press point, so only downward drags
                // move the handle.
                if (vec.y > 1)
                {
                    handlePos = (int)len;
                    updatePositionSprite();
                }
                yield return null;
            }
        }
    }

    IEnumerator handelAnimation(bool isUp, System.Action after = null)
    {
        // This runs before the first yield. When ReleaseHandle starts the coroutine from OnPress,
        // the flag is therefore already set by the time OnPress checks it.
        if (handlePos > 3) pulledFarEnught = true;
        int mod = isUp ? -1 : 1;
        // Clamping makes the loop run at least once. Going up stops at frame 1; going down stops
        // at the sprite count, an index that updatePositionSprite ignores.
        handlePos = Mathf.Clamp(handlePos, 2, handleAtlas.spriteList.Count - 2);
        while (handlePos > 1 && handlePos < handleAtlas.spriteList.Count)
        {
            handlePos += mod;
            updatePositionSprite();
            yield return new WaitForSeconds(0.02f);
        }
        // After a long release the handle bounces one frame further and then comes back.
        if (pulledFarEnught && isUp)
        {
            handlePos -= 1;
            updatePositionSprite();
            yield return new WaitForSeconds(0.02f);
            handlePos += 1;
            updatePositionSprite();
            pulledFarEnught = false;
        }

        if (after != null)
            after();
    }
    void updatePositionSprite()
    {
        // The format gives two-digit names, so frame 5 loads handle_05.
        if (handlePos >= 0 && handlePos < handleAtlas.spriteList.Count)
            mySprite.sprite = handleAtlas.GetSprite("handle_" + handlePos.ToString("0#"));
    }
    void OnPress(bool isPressed)
    {
        isDown = isPressed;
        if (isEnabled)
        {
            if (isPressed)
            {
                StopAllCoroutines();
                StartMouseFollow();
            }
            else
            {
                StopAllCoroutines();
                ReleaseHandle();
                if (pulledFarEnught)
                {
                    UISlotController.instance.Spin();
                }
            }
        }
    }
    void OnDestroy()
    {
        UISlotController.OnStopEvent -= onStopHandler;
        UISlotController.OnSpinEvent -= onSpinHandler;
        UISlotController.OnSpinCancelEvent -= onSpinCancelHandler;
    }
}
