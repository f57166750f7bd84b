/*
 * Animates one column of mark sprites. Spin starts a long value tween whose updates move the
 * sprites down and recycle each sprite that leaves view, filling it with the next mark from
 * marksList. Update counts time_rotation down, and when it runs out the list is rebuilt as five
 * more marks followed by the result marks. These marks are consumed in order until a final tween
 * lands them, overshoots by backRotationDelta and pulls back. A short position bounce then raises
 * OnBarababanStop, and InitMarkList must have supplied marks before the stop phase, which indexes
 * marksList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBaraban : MonoBehaviour
{
    public int id;
    public ERotateDirection rotateDirection;

    /// <summary>
    /// visible_size.y divided by sprite_count gives the row height: with 300 and 3, rows are 100
    /// apart.
    /// </summary>
    public Vector2 visible_size = Vector2.one;
    public int sprite_count = 3;

    private List<MarkInfo> marksList = new List<MarkInfo>();//mark index lis
    private List<MarkInfo> marksResult = new List<MarkInfo>();//result mark index list
    private List<UIBarabanSprite> spriteList = new List<UIBarabanSprite>();//current marks sprites on baraban

    internal Rect visible_rect = new Rect();
    internal Vector3 start_position = Vector3.zero, finish_position = Vector3.zero, last_delta_position = Vector3.zero;
    /// <summary>
    /// Spin sets start_rotation, Update switches to stop_rotation when time runs out, and
    /// GetNextSprite reads the mode to choose between cycling and consuming marks.
    /// </summary>
    internal ERotationMode rotationMode = ERotationMode.rotation;//first start - rotate

    public static event EventBaraban OnBarababanStop;

    /// <summary>
    /// speed_rotation is the distance per second for both the spin tween and the landing tween;
    /// backRotationDelta is the overshoot that is later pulled back.
    /// </summary>
    private float backRotationDelta = 30, speed_rotation = 1650;
    private bool canStop = true;
    private int currentMarkInList;
    private float time_rotation;
    private float last_pos;
    private int tweenPositionCounter;
    private Vector3 startPos;

    internal enum ERotationMode
    { start_rotation, rotation, stop_rotation }

    internal List<MarkInfo> GetMarksResult()
    {
        return marksResult;
    }

    internal List<UIBarabanSprite> GetSpritesResult()
    {
        // The first sprite_count sprites are the visible rows, and the list is reordered as
        // sprites are recycled.
        return spriteList.GetRange(0, this.sprite_count);
    }

    public void Generate(List<MarkInfo> initSprites)
    {
        if (this.rotateDirection == ERotateDirection.None)
            throw new System.Exception("Incorrect Rotate Direction");

        UIBarabanTools.CalcProperties(this);
        for (int i = 0; i < initSprites.Count; i++)
        {
            // Inserting at the front reverses the order, so the last mark in initSprites ends up
            // first in spriteList.
            spriteList.Insert(0, UIBarabanTools.GenerateSprite(this, initSprites[i], i));
        }
    }

    private bool GetNextSprite(UIBarabanSprite sprite)
    {
        if (marksList.Count > 0)
        {
            // When exactly sprite_count + 1 marks remain, a landing tween starts. Its distance is
            // the recycled sprite's height above finish_position plus the overshoot, and its
            // duration keeps speed_rotation: 330 units take 0.2 seconds. In the stop phase the
            // list shrinks by one per recycle, so this fires once.
            if (marksList.Count == sprite_count + 1)
            {
                float sumDelta = (this.start_position.y - this.finish_position.y) -
                    (this.start_position.y - sprite.transform.localPosition.y) +
                    this.backRotationDelta;

                TweenValue tween = TweenValue.Begin(gameObject, sumDelta / speed_rotation, sumDelta);
                tween.method = UITweener.Method.Linear;
                tween.OnEndTweenAction = OnTweenFinish;
                tween.from = 0;
                this.last_pos = 0f;
            }
            MarkInfo markInfo = null;
            // Stopping consumes marks from the front so the result marks appended last land in
            // view; spinning cycles through the list with wraparound and leaves it intact.
            if (rotationMode == ERotationMode.stop_rotation)
            {
                markInfo = marksList[0];
                marksList.RemoveAt(0);
            }
            else
            {
                markInfo = marksList[currentMarkInList];
                currentMarkInList++;
                if (currentMarkInList >= marksList.Count) currentMarkInList = 0;
            }

            sprite.markInfo = markInfo;
            sprite.atlas = markInfo.spriteAtlas;
            sprite.spriteName = markInfo.spriteName;
            sprite.MakePixelPerfect();
            return true;
        }
        // With no marks left, the sprite keeps its old mark and is not moved to the front.
        return false;
    }

    public void InitMarkList(List<MarkInfo> spriteList)
    {
        // Moves the last sprite_count marks into marksResult in their original order and keeps the
        // rest as marksList, changing the caller's list: [a,b,c,d,e] with 3 rows gives a result of
        // [c,d,e] and a list of [a,b].
        marksResult.Clear();
        for (int i = 0; i < sprite_count; i++)
        {
            marksResult.Insert(0, spriteList[spriteList.Count - 1]);
            spriteList.RemoveAt(spriteList.Count - 1);
        }
        this.marksList = spriteList;
    }

    public void Spin(float time_rotation, float delay)
    {
        canStop = true;
        this.time_rotation = time_rotation;
        rotationMode = ERotationMode.start_rotation;

        currentMarkInList = 0;
        last_pos = 0;

        // The tween runs from 0 to 33000 over 20 seconds (1650 units per second) and feeds
        // positions to RotationEvent; Update's countdown, not the tween's length, ends the spin.
        TweenValue tween = TweenValue.Begin(gameObject, 20, 20 * speed_rotation);
        tween.from = 0;
        tween.delay = delay;
        tween.ActionValue = RotationEvent;
    }

    private void RotationEvent(System.Object pos)
    {
        // Positions increase, so the delta is negative and the column moves down by the distance
        // covered since the last update.
        Vector3 deltaPosition = new Vector3(0f, last_pos - (float)pos, 0);
        last_pos = (float)pos;
        Vector3 firstPosition = Vector3.zero;

        for (int i = 0; i < spriteList.Count; i++)
        {
            UIBarabanSprite sprite = spriteList[i];
            if (i == 0)
            {
                sprite.transform.localPosition += deltaPosition;
                firstPosition = sprite.transform.localPosition;
            }
            else
            {
                // Only the first sprite is moved by the delta, and the rest are placed one row
                // apart below it, so the spacing never drifts.
                sprite.transform.localPosition = firstPosition + new Vector3(0f, -(visible_size.y / sprite_count) * i, 0f);
            }
            if (UIBarabanTools.CheckSpritePosition(sprite, this))
            {
                i++;
                if (GetNextSprite(sprite))
                {
                    this.spriteList.Remove(sprite);
                    this.spriteList.Insert(0, sprite);
                }
            }
        }
    }

    internal bool PrologRotation(float time)
    {
        // Extends the remaining spin time and blocks Stop from shortening it.
        canStop = false;
        this.time_rotation += time;
        return true;
    }

    public void Stop(float time_delay)
    {
        // Ignored once stopping has begun or after PrologRotation; otherwise the remaining time
        // becomes the given delay.
        if (rotationMode == ERotationMode.stop_rotation || !canStop)
            return;
        this.time_rotation = time_delay;
    }

    private void InitStopRotation(float stop_time)
    {
        canStop = false;
        rotationMode = ERotationMode.stop_rotation;

        List<MarkInfo> newList = new List<MarkInfo>();

        // Five marks continue from the current cycle position, wrapping if needed, before the
        // result marks, so the column keeps spinning briefly before the results arrive.
        int count = 5;
        for (int i = 0; i < count; i++)
        {
            newList.Add(marksList[currentMarkInList]);
            currentMarkInList++;
            if (currentMarkInList >= marksList.Count) currentMarkInList = 0;
        }

        marksResult.ForEach(mark => newList.Add(mark));
        this.marksList = newList;
    }

    void Update()
    {
        if (this.rotationMode == ERotationMode.start_rotation)
        {
            // Frames longer than 0.2 seconds do not count, so a hitch cannot cut the spin short: a
            // 0.5-second frame subtracts nothing.
            this.time_rotation -= Time.deltaTime > 0.2f ? 0 : Time.deltaTime;
            if (this.time_rotation <= 0)
            {
                this.rotationMode = ERotationMode.stop_rotation;
                InitStopRotation(0.5f);
            }
        }
    }

    #region -- TweenAction On Baraban Stop

    private void OnTweenFinish(UITweener sender)
    {
        SoundManager.PlayFX("baraban", true);
        // Pulls the column back by the overshoot over 0.2 seconds, with last_pos reset so
        // RotationEvent deltas start from zero.
        TweenValue tween = TweenValue.Begin(gameObject, 0.2f, -this.backRotationDelta);
        last_pos = 0f;
        tween.from = 0;
        tween.OnEndTweenAction = OnEndTweenBackRotation;
        tween.ActionValue = RotationEvent;
    }

    private void OnEndTweenBackRotation(UITweener sender)
    {
        Destroy(sender);

        // The bounce and the stop event run only when something has subscribed.
        if (OnBarababanStop != null)
        {
            bump(null);
        }
    }

    private void bump(UITweener tweener)
    {
        tweenPositionCounter++;
        // Each step chains the next: down 2, up 9, down 7 (net zero), then the saved position is
        // restored and the event raised. The counter returns to 0 so the next stop begins at step
        // 1.
        switch (tweenPositionCounter)
        {
            case 1:
                startPos = transform.localPosition;
                TweenPosition tp = TweenPosition.Begin(gameObject, 0.05f,
                        transform.localPosition + new Vector3(0, -2, 0));
                tp.OnEndTweenAction = bump;
                break;
            case 2:
                tp = TweenPosition.Begin(gameObject, 0.20f,
                     transform.localPosition + new Vector3(0, 9, 0));
                tp.OnEndTweenAction = bump;
                break;
            case 3:
                tp = TweenPosition.Begin(gameObject, 0.15f,
                        transform.localPosition + new Vector3(0, -7, 0));
                tp.OnEndTweenAction = bump;
                break;
            case 4:
                tweenPositionCounter = 0;
                transform.localPosition = startPos;
                OnBarababanStop(this);
                break;
        }
    }

    #endregion

    internal void AnimateSprite(int id, Vector3 linePos)
    {
        if (this.spriteList.Count > id)
            this.spriteList[id].Animate(linePos);
    }

    internal UIBarabanSprite GetSpriteById(int id)
    {
        if (this.spriteList.Count > id)
            return this.spriteList[id];
        return null;
    }

    internal Vector3 GetSpritePosition(int id)
    {
        switch (rotateDirection)
        {
            case ERotateDirection.Down:
                // Only the Down direction gives a position, and other directions return zero. Row
                // id sits id+1 rows below start_position, so with rows 100 apart, row 0 is
                // start_position minus 100.
                return this.transform.TransformPoint(start_position - new Vector3(0, this.visible_size.y / sprite_count * (id + 1), 0));
        }

        return Vector3.zero;
    }

    internal Vector3 GetSpriteLocalPosition(int id)
    {
        switch (rotateDirection)
        {
            case ERotateDirection.Down:
                return start_position - new Vector3(0, this.visible_size.y / sprite_count * (id + 1), 0);
        }

        return Vector3.zero;
    }

    void OnDrawGizmos()
    {
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(Vector3.zero, visible_size);
    }

    public delegate void EventBaraban(UIBaraban baraban);
}
