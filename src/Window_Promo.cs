/*
 * A paged promo window that lists one item for each file with PromoController's extension in its
 * folder. InitPromo pauses auto-spin, posts a show counter and clones a hidden PromoItem template
 * into the grid. When there are more files than iconsPerPage, it lays them out in pages of 12,
 * three per line in a vertical grid, and shows the page buttons. Drag events and the page buttons
 * keep currentPage and the buttons' visibility in step. hide restores auto-spin and starts a spin
 * if it had been on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OnePF;
using SimpleGame;
using UnityEngine;
using Random = UnityEngine.Random;

public class Window_Promo : WindowBase
{
    public int iconsPerPage = 12;
    public GameObject DraggablePanel;
    public UIGrid grid;
    public PromoItem blankItem ;
    public GameObject ButtonLeft;
    public GameObject ButtonRight;

    private readonly int offsetX = -375;
    private readonly int offsetY = 250;
    /// <summary>
    /// Static, so it is shared by all instances: the number of shows not yet accepted by the
    /// server, reset to 0 after a post succeeds.
    /// </summary>
    private static int counts = 0;

    private int iconsAmount;
    private int currentPage;
    private int pageLength;

    private bool autoMode;
    private bool blocked;

    public static readonly string COUNT_URL = "http://promo-stats.example/ads/shown.json";

    internal override float get_shadow_alfa() {
        return 0.88f;
    }

    public override EGameWindow GetWindowType()
    {
        return EGameWindow.wnd_promo;
    }

    public override void Init(object init_params)
    {
		InitPromo(PromoController.promos_array);
    }

    void OnEnable(){
        DraggablePanel.GetComponent<UIDraggablePanel>().onDrag += DragListener;
    }

    void OnDisable(){
        DraggablePanel.GetComponent<UIDraggablePanel>().onDrag -= DragListener;
    }

    public void InitPromo(JSON[] promos){
        // Remembers and turns off auto-spin while the window is open; hide puts it back.
        autoMode = UISpinButton.AutoMode;
        UISpinButton.AutoMode = false;

        PostShowCount();

        ButtonLeft.SetActiveRecursively(false);
        ButtonRight.SetActiveRecursively(false);

        // The template is moved out of the grid and deactivated, so only its copies appear.
        blankItem.transform.parent = transform;
        blankItem.gameObject.SetActiveRecursively(false);

        IEnumerable<string> array = Directory.GetFiles(PromoController.FullPath).Where(x => x.EndsWith(PromoController.Extension));
        var files = array as string[] ?? array.ToArray();
        iconsAmount = files.Length;
        if(iconsAmount > iconsPerPage){
            grid.arrangement = UIGrid.Arrangement.Vertical;
            grid.maxPerLine = 3;
            ButtonRight.SetActiveRecursively(true);

            // Ceiling division: 25 files at 12 per page give 3 pages.
            pageLength = (files.Length+iconsPerPage-1)/iconsPerPage;

            for (int i = 0; i < pageLength; i++) {
                // Each page creates 4 × 3 = 12 slots. A slot shows file j + k*4 + i*12, so the
                // first three children of page 0 show files 0, 4 and 8.
                for (int j = 0; j < 4; j++) {
                    for (int k = 0; k < 3; k++) {
                        GameObject item = Instantiate(blankItem.gameObject) as GameObject;
                        item.transform.parent = grid.transform;
                        item.transform.localScale = Vector3.one;
                        string path;

                        // An index past the end throws and is skipped, so the spare slots on the
                        // last page stay as inactive copies in the grid.
                        try {
                            path = files[j + k * 4 + i * 12];
                        } catch {
                            continue;
                        }

                        TransformTools.SetActiveRecursively(item, true);
                        item.transform.localPosition = Vector3.zero;
                        var script = item.GetComponent<PromoItem>();
                        script.Init(Path.GetFileName(path));
                    }
                }
            }

        } else {
            foreach (string file in files) {
                GameObject item = Instantiate(blankItem.gameObject) as GameObject;
                TransformTools.SetActiveRecursively(item, true);
                item.transform.parent = grid.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                var script = item.GetComponent<PromoItem>();
                script.Init(Path.GetFileName(file));
            }
        }

        grid.repositionNow = true;
    }

	private void PostShowCount(){
        string platform = "Android";

        WWWForm form = new WWWForm();
        // The counter is pre-incremented, so the first post sends 1; failed posts let it keep
        // rising, and the next post sends the total.
        form.AddField("showCount", ++counts);
        form.AddField("platform", platform);
        form.AddField("package", NotificationUtils.getPackageName());

        WWW www = new WWW(COUNT_URL, form);
        StartCoroutine(Request(www));
    }

    IEnumerator Request(WWW www){
        yield return www;
        if(www.error == null){
            counts = 0;
        }
    }

    public override void OnWindowShow()
    {
        // With more than 8 icons the base show handling is skipped.
        if(iconsAmount > 8) {
            return;
        }
        base.OnWindowShow();
    }

    public override void hide()
    {
        if(autoMode) {
            UISpinButton.AutoMode = autoMode;
            UISlotController.instance.Spin();
        }
        base.hide();
    }

    public void DragListener(){
        StartCoroutine(BlockButton(0.6f));
        if(pageLength <= 1) {
            return;
        }

        // The scroll position is scaled by pageLength-1 and rounded; with 3 pages a position of
        // 0.6 gives round(1.2) = 1.
        double pos = Math.Round(DraggablePanel.GetComponent<UIDraggablePanel>().VerticalPosition()*(pageLength-1));
        currentPage = (int)pos;

        if(currentPage == 0){
            ButtonLeft.SetActiveRecursively(false);
            ButtonRight.SetActiveRecursively(true);
        } else if(currentPage == pageLength - 1) {
            ButtonRight.SetActiveRecursively(false);
            ButtonLeft.SetActiveRecursively(true);
        } else {
            ButtonRight.SetActiveRecursively(true);
            ButtonLeft.SetActiveRecursively(true);
        }
    }

    IEnumerator BlockButton(float seconds){
        blocked = true;
        yield return new WaitForSeconds(seconds);
        blocked = false;
    }

    public void LeftPage(){
        // Presses are ignored while a spring animation is still running, so page moves don't
        // stack.
        if(DraggablePanel.GetComponent<SpringPanel>() != null && DraggablePanel.GetComponent<SpringPanel>().enabled) return;

        if(!ButtonRight.active){
            ButtonRight.SetActiveRecursively(true);
        }

        currentPage--;
        // Each page lies 1010 units further left: page 0 sits at (-375, 250) and page 2 at (-2395,
        // 250).
        Vector3 pos = new Vector3(offsetX-1010*currentPage, offsetY, 0);

        SpringPanel.Begin(DraggablePanel , pos, 13);

        if(currentPage == 0){
            ButtonLeft.SetActiveRecursively(false);
        }
    }

    public void RightPage(){
        if(DraggablePanel.GetComponent<SpringPanel>() != null && DraggablePanel.GetComponent<SpringPanel>().enabled) return;

        if(!ButtonLeft.active){
            ButtonLeft.SetActiveRecursively(true);
        }

        currentPage++;
        Vector3 pos = new Vector3(offsetX-1010*currentPage, offsetY, 0);

        SpringPanel.Begin(DraggablePanel , pos, 13);

        // The right button is hidden on the last page.
        if(currentPage == pageLength - 1){
            ButtonRight.SetActiveRecursively(false);
        }
    }
}
