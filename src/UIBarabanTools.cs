/*
 * Static helpers that build and lay out a UIBaraban and its sprites. GenerateBaraban creates the
 * object with a 150 by 400 visible area and hands off to Generate. CalcProperties derives the
 * visible rectangle plus start and finish positions half a slot beyond opposite edges.
 * GenerateSprite and CheckSpritePosition both read start_position and finish_position, so they
 * depend on CalcProperties having filled them. Sprites are placed from the finish edge back
 * against the direction of travel, then wrap from finish to start as they move.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBarabanTools
{

    /// <summary>
    /// A slot is the visible length divided by sprite_count. With height 400 and 4 marks moving
    /// Down, a slot is 100 and finish.y is -250, so idx 0 sits at -250 and idx 3 at 50. Only the
    /// axis of travel is set; the other axis stays 0.
    /// </summary>
    public static UIBarabanSprite GenerateSprite(UIBaraban baraban, MarkInfo markInfo, int idx)
    {
        var barabanSprite = new GameObject("BarabanSprite");
        barabanSprite.transform.parent = baraban.transform;
        barabanSprite.transform.localScale = Vector3.one;
        barabanSprite.transform.localPosition = Vector3.zero;
        var uiSprite = barabanSprite.AddComponent<UIBarabanSprite>();
        uiSprite.markInfo = markInfo;
        uiSprite.atlas = markInfo.spriteAtlas;
        uiSprite.spriteName = markInfo.spriteName;
        uiSprite.MakePixelPerfect();

        Vector3 offset = Vector3.zero;
        float spriteSpace = 0f;
        float spriteSpaceH = 0f;
        switch (baraban.rotateDirection)
        {
            case ERotateDirection.Down:
                spriteSpace = baraban.visible_size.y / baraban.sprite_count;
                offset.y = baraban.finish_position.y + spriteSpace * idx;
                break;

            case ERotateDirection.Up:
                spriteSpace = baraban.visible_size.y / baraban.sprite_count;
                offset.y = baraban.finish_position.y - spriteSpace * idx;
                break;

            case ERotateDirection.Left:
                spriteSpaceH = baraban.visible_size.x / baraban.sprite_count;
                offset.x = baraban.finish_position.x + spriteSpaceH * idx;
                break;

            case ERotateDirection.Right:
                spriteSpaceH = baraban.visible_size.x / baraban.sprite_count;
                offset.x = baraban.finish_position.x - spriteSpaceH * idx;
                break;
        }
        uiSprite.transform.localPosition = offset;

        return uiSprite;
    }

    /// <summary>
    /// The rectangle is centred on the parent origin. Start and finish sit half a slot outside
    /// opposite edges, so a sprite is fully out of view before it wraps. With height 400 and 4
    /// marks, Down gives start 250 and finish -250, and Up swaps the pair.
    /// </summary>
    public static void CalcProperties(UIBaraban baraban)
    {
        baraban.visible_rect = new Rect
        {
            xMin = -baraban.visible_size.x * 0.5f,
            yMin = -baraban.visible_size.y * 0.5f,
            xMax = baraban.visible_size.x * 0.5f,
            yMax = baraban.visible_size.y * 0.5f,
        };

        float spriteSpace = 0f;
        float spriteSpaceH = 0f;
        switch (baraban.rotateDirection)
        {
            case ERotateDirection.Down:
                spriteSpace = baraban.visible_size.y / baraban.sprite_count;
                baraban.start_position.y = baraban.visible_size.y / 2f + spriteSpace * 0.5f;
                baraban.finish_position.y = -(baraban.visible_size.y / 2f + spriteSpace * 0.5f);
                break;

            case ERotateDirection.Up:
                spriteSpace = baraban.visible_size.y / baraban.sprite_count;
                baraban.start_position.y = -(baraban.visible_size.y / 2f + spriteSpace * 0.5f);
                baraban.finish_position.y = baraban.visible_size.y / 2f + spriteSpace * 0.5f;
                break;

            case ERotateDirection.Left:
                spriteSpaceH = baraban.visible_size.x / baraban.sprite_count;
                baraban.start_position.x = baraban.visible_size.x / 2f + spriteSpaceH * 0.5f;
                baraban.finish_position.x = -(baraban.visible_size.x / 2f + spriteSpaceH * 0.5f);
                break;

            case ERotateDirection.Right:
                spriteSpaceH = baraban.visible_size.x / baraban.sprite_count;
                baraban.start_position.x = -(baraban.visible_size.x / 2f + spriteSpaceH * 0.5f);
                baraban.finish_position.x = baraban.visible_size.x / 2f + spriteSpaceH * 0.5f;
                break;

        }
    }

    /// <summary>
    /// Returns, as yMin and yMax, the fractions of trans's scaled height lying below and above
    /// visible_rect. For example, y -180 with scale 80 spans -220 to -140, so yMin = (-200 - -220)
    /// / 80 = 0.25. Only Down is handled. Other directions and null arguments return the rectangle
    /// unchanged at zero.
    /// </summary>
    public static Rect GetVisibleCoeffs(UIBaraban baraban, Transform trans)
    {
        Rect coeffs = new Rect(0, 0, 0, 0);

        if (baraban == null || trans == null)
            return coeffs;

        float y1 = 0, y2 = 0;
        switch (baraban.rotateDirection)
        {
            case ERotateDirection.Down:
                y1 = trans.localPosition.y - trans.localScale.y * 0.5f;
                y2 = trans.localPosition.y + trans.localScale.y * 0.5f;
                if (y1 <= baraban.visible_rect.yMin) coeffs.yMin = (baraban.visible_rect.yMin - y1) / trans.localScale.y;
                if (y2 >= baraban.visible_rect.yMax) coeffs.yMax = (y2 - baraban.visible_rect.yMax) / trans.localScale.y;
                Debug.LogWarning(coeffs.yMin);
                break;
        }
        return coeffs;
    }


    /// <summary>
    /// Id, direction and sprite count come from bi, but the 150 by 400 visible size is fixed here
    /// whatever bi holds. Generate then receives initMarks.
    /// </summary>
    public static UIBaraban GenerateBaraban(BarabanInfo bi, UISlotController parent, List<MarkInfo> initMarks)
    {
        var barabanObj = new GameObject("Baraban" + bi.id);
        barabanObj.transform.parent = parent.transform;
        barabanObj.transform.localScale = Vector3.one;

        barabanObj.transform.localPosition = bi.pos;
        UIBaraban baraban = barabanObj.AddComponent<UIBaraban>();
        baraban.id = bi.id;
        baraban.rotateDirection = bi.rotate_direction;
        baraban.sprite_count = bi.marks_on_screen;
        baraban.visible_size = new Vector2(150.0f, 400.0f);

        baraban.Generate(initMarks);

        return baraban;
    }

    /// <summary>
    /// Carries the overshoot across when wrapping. A Down sprite at -260 with finish -250 and start
    /// 250 moves to 250 + (-10) = 240, so spacing between sprites is kept. Returns true only when a
    /// wrap happened.
    /// </summary>
    public static bool CheckSpritePosition(UIBarabanSprite sprite, UIBaraban baraban)
    {
        bool tween = false;
        switch (baraban.rotateDirection)
        {
            case ERotateDirection.Down:
                if (sprite.transform.localPosition.y <= baraban.finish_position.y)
                {
                    sprite.transform.localPosition = baraban.start_position + (sprite.transform.localPosition - baraban.finish_position);
                    tween = true;
                }
                break;

            case ERotateDirection.Up:
                if (sprite.transform.localPosition.y >= baraban.finish_position.y)
                {
                    sprite.transform.localPosition = baraban.start_position + (sprite.transform.localPosition - baraban.finish_position);
                    tween = true;
                }
                break;

            case ERotateDirection.Left:
                if (sprite.transform.localPosition.x <= baraban.finish_position.x)
                {
                    sprite.transform.localPosition = baraban.start_position + (sprite.transform.localPosition - baraban.finish_position);
                    tween = true;
                }
                break;

            case ERotateDirection.Right:
                if (sprite.transform.localPosition.x >= baraban.finish_position.x)
                {
                    sprite.transform.localPosition = baraban.start_position + (sprite.transform.localPosition - baraban.finish_position);
                    tween = true;
                }
                break;
        }
        return tween;
    }

}
