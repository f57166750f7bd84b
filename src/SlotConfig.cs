/*
 * Fills a SlotModel from a JSON text asset under the slotconfig resources folder. Every top-level
 * key is optional. The sections are read in a fixed order because later ones depend on earlier
 * ones. Replacement rules are built from the baraban and mark tables already parsed, and animation
 * and ratio entries attach only to marks that already exist. Scalar keys override the model's
 * field defaults.
 */
using OnePF;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SlotConfig
{
    private SlotModel slotModel;

    public SlotConfig(SlotModel slotModel)
    {
        this.slotModel = slotModel;
    }

    public void ReadConfig(string name)
    {
        TextAsset textAsset = (TextAsset)Resources.Load("slotconfig/" + name, typeof(TextAsset));
        // A missing asset leaves the model with its empty tables and default values, and no error
        // is raised.
        if (textAsset == null)
        {
            return;
        }
        var json = new JSON(textAsset.text);

        if (json.fields.ContainsKey("barabans"))
        {
            var barabans = json.ToArray<JSON>("barabans");
            // The baraban table is replaced as a whole rather than merged, and Add throws if two
            // entries share an id.
            slotModel.barabans_info = new Dictionary<int, BarabanInfo>();
            for (int i = 0; i < barabans.Length; i++)
            {
                BarabanInfo info = new BarabanInfo();
                info.Parse(barabans[i]);
                slotModel.barabans_info.Add(info.id, info);
            }
        }

        if (json.fields.ContainsKey("marks"))
        {
            var marks = json.ToArray<JSON>("marks");
            for (int i = 0; i < marks.Length; i++)
            {
                MarkInfo markInfo = new MarkInfo(marks[i]);
                // On a repeated mark id the first entry wins and later ones are skipped.
                if (!slotModel.marks_info.ContainsKey(markInfo.id))
                {
                    slotModel.marks_info.Add(markInfo.id, markInfo);
                }
            }
        }

        if (json.fields.ContainsKey("extra_change_high"))
        {
            var replaces = json.ToArray<JSON>("extra_change_high");
            for (int i = 0; i < replaces.Length; i++)
            {
                // ReplaceInfo receives the baraban and mark tables, so it only sees what was
                // parsed above. Rules are keyed by mark type and the first rule per type is kept;
                // the medium and low sections below follow the same pattern.
                ReplaceInfo replaceInfo = new ReplaceInfo(replaces[i],
                    slotModel.barabans_info, slotModel.marks_info);
                if (!slotModel.replace_info_high.ContainsKey(replaceInfo.markType))
                {
                    slotModel.replace_info_high.Add(replaceInfo.markType, replaceInfo);
                }
            }
        }
        if (json.fields.ContainsKey("extra_change_medium"))
        {
            var replaces = json.ToArray<JSON>("extra_change_medium");
            for (int i = 0; i < replaces.Length; i++)
            {
                ReplaceInfo replaceInfo = new ReplaceInfo(replaces[i],
                    slotModel.barabans_info, slotModel.marks_info);
                if (!slotModel.replace_info_medium.ContainsKey(replaceInfo.markType))
                {
                    slotModel.replace_info_medium.Add(replaceInfo.markType, replaceInfo);
                }
            }
        }
        if (json.fields.ContainsKey("extra_change_low"))
        {
            var replaces = json.ToArray<JSON>("extra_change_low");
            for (int i = 0; i < replaces.Length; i++)
            {
                ReplaceInfo replaceInfo = new ReplaceInfo(replaces[i],
                    slotModel.barabans_info, slotModel.marks_info);
                if (!slotModel.replace_info_low.ContainsKey(replaceInfo.markType))
                {
                    slotModel.replace_info_low.Add(replaceInfo.markType, replaceInfo);
                }
            }
        }
        if (json.fields.ContainsKey("animations"))
        {
            var anims = json.ToArray<JSON>("animations");
            for (int i = 0; i < anims.Length; i++)
            {
                AnimationInfo animInfo = new AnimationInfo(anims[i]);
                // Animations for unknown mark ids are dropped, and a repeated id overwrites the
                // earlier one, so the last entry wins.
                if (slotModel.marks_info.ContainsKey(animInfo.id))
                {
                    slotModel.marks_info[animInfo.id].animationInfo = animInfo;
                }
            }
        }
        if (json.fields.ContainsKey("win_ration"))
        {
            var win_ration = json.ToArray<JSON>("win_ration");
            for (int i = 0; i < win_ration.Length; i++)
            {
                RationInfo rationInfo = new RationInfo(win_ration[i]);
                // Ratios follow the same rule as animations: they attach only to marks already
                // read, and a later duplicate overwrites an earlier one.
                if (slotModel.marks_info.ContainsKey(rationInfo.id))
                {
                    slotModel.marks_info[rationInfo.id].rationInfo = rationInfo;
                }
            }
        }
        if (json.fields.ContainsKey("lines"))
        {
            var lines_info = json.ToArray<JSON>("lines");
            for (int i = 0; i < lines_info.Length; i++)
            {
                LineInfo info = new LineInfo(lines_info[i]);
                // Lines keep the first entry for each id.
                if (!slotModel.lines_info.ContainsKey(info.id))
                {
                    slotModel.lines_info.Add(info.id, info);
                }
            }
        }
        // Each scalar is written only when its key is present, so absent keys keep SlotModel's
        // defaults (anibar 5, feedback 5, bigwin 17, megawin 50).
        if (json.fields.ContainsKey("anibar"))
        {
            slotModel.anibar = json.ToInt("anibar");
        }
        if (json.fields.ContainsKey("feedback"))
        {
            slotModel.feedback = json.ToInt("feedback");
        }
        if (json.fields.ContainsKey("bigwin"))
        {
            slotModel.bigwin = json.ToInt("bigwin");
        }
        if (json.fields.ContainsKey("megawin"))
        {
            slotModel.megawin = json.ToInt("megawin");
        }
    }
}
