/*
 * A UISprite for one mark on a UIBaraban. It tilts around X according to its height while
 * spinning, and it can overlay a frame animation on a sibling object. Static events drive it. A
 * spin start clears any animation and turns on tilting every physics step. The stop event of its
 * own parent UIBaraban freezes the tilt. The bonus event replays the animation for bonus marks.
 * markInfo must be assigned before Start or any animation call, since those read m_markInfo.
 */
using System.Collections;
using UnityEngine;

public class UIBarabanSprite : UISprite {

       private MarkInfo m_markInfo;

       private UISpriteAnimation animation;

       private bool isRotate = false;

       private void Awake() {
              UISlotController.OnSpinEvent += new UISlotController.Event(ResetAnimation);
              UISlotController.OnSpinEvent += new UISlotController.Event(OnStartSpin);
              UIBaraban.OnBarababanStop += new UIBaraban.EventBaraban(OnBarababanStop);
       }

       void Start() {
              depth = 5;
              SetRotation();
       }

       private void FixedUpdate() {
              if (!isRotate) {
                     return;
              }
              SetRotation();
       }

       private void SetRotation() {
              // The tilt grows linearly with local height. At y 200 the angle is 135*200/360 = 75
              // degrees, and at y 0 it is flat.
              transform.rotation = Quaternion.Euler(135f * transform.localPosition.y / 360f, 0, 0);
       }

       public MarkInfo markInfo {
              get { return m_markInfo; }
              // Each assignment first runs ResetAnimation, which drops any earlier AnimateBonus
              // subscription. Only then is one added, and only for bonus marks.
              set {
                     m_markInfo = value;
                     ResetAnimation();

                     if (m_markInfo.markType == EExtraMarkType.bonus) {
                            UISlotController.AnimateBonusEvent += new UISlotController.Event(AnimateBonus);
                     }
              }
       }

       public void Animate(Vector3 linePos) {
              TweenMark.Begin(gameObject, transform.localScale);

              if (animation == null && m_markInfo.animationInfo != null && m_markInfo.animationInfo.atlas != null) {
                     StartCoroutine(CreateAnimation());
              }
       }

       internal void AnimateExtra() {
              StartCoroutine(CreateAnimation());
       }

       internal void StopAnimateExtra() {
              if (animation != null) {
                     Destroy(animation.gameObject);
              }
              spriteName = m_markInfo.spriteName;
       }

       private void AnimateBonus() {
              if (m_markInfo.markType == EExtraMarkType.bonus) {
                     StartCoroutine(CreateAnimation(2));
              }
       }

       /// <summary>
       /// If an animation object already exists, it is only reconfigured and restarted. Otherwise a
       /// sibling is created under the same parent, shifted by the mark's dy and one unit nearer on
       /// z. After 0.1 s this sprite switches to the mark's animation sprite name.
       /// </summary>
       IEnumerator CreateAnimation(int interval = 0, int fps = 15) {
              if (animation != null) {
                     animation.interval = interval;
                     animation.framesPerSecond = fps;
                     animation.Restart();
                     yield break;
              }

              GameObject go = new GameObject("Animation");
              go.transform.parent = transform.parent;
              go.transform.localScale = Vector3.one;
              go.transform.localPosition = transform.localPosition + new Vector3(0f, m_markInfo.animationInfo.dy, -1f);

              var animationSprite = go.AddComponent<UISprite>();
              animationSprite.atlas = m_markInfo.animationInfo.atlas;
              animation = go.AddComponent<UISpriteAnimation>();
              animation.namePrefix = m_markInfo.animationInfo.prefix;

              animation.interval = interval;
              animation.framesPerSecond = fps;
              animation.Restart();

              yield return new WaitForSeconds(0.1f);
              spriteName = m_markInfo.animationInfo.sprite;
       }

       /// <summary>
       /// Every sprite hears every UIBaraban stop. Only sprites whose parent is the stopped one
       /// snap to their final tilt and stop updating.
       /// </summary>
       private void OnBarababanStop(UIBaraban baraban) {
              var parentBaraban = GetComponentInParent<UIBaraban>();
              if (parentBaraban.Equals(baraban)) {
                     SetRotation();
                     isRotate = false;
              }
       }

       private void OnStartSpin() {
              isRotate = true;
       }

       private void ResetAnimation() {
              spriteName = m_markInfo.spriteName;
              UISlotController.AnimateBonusEvent -= new UISlotController.Event(AnimateBonus);
              if (animation != null) {
                     Destroy(animation.gameObject);
              }
       }

       private void OnDestroy() {
              UISlotController.AnimateBonusEvent -= new UISlotController.Event(AnimateBonus);
              UISlotController.OnSpinEvent -= new UISlotController.Event(ResetAnimation);
              UISlotController.OnSpinEvent -= new UISlotController.Event(OnStartSpin);
              UIBaraban.OnBarababanStop -= new UIBaraban.EventBaraban(OnBarababanStop);
       }
}
