/*
 * Shows the total stake, the per-line bet times the line count (both read from World.player), in a
 * label. It refreshes the label on start, whenever the player's line count changes, and after each
 * bet button. The bet button steps the bet through GameData. The max button also sets the maximum
 * line count, writes it into LinesCountManager's label and starts a spin at once.
 */
using UnityEngine;

public class BetCountManager : MonoBehaviour {

       public UILabel labelBetTotal;

       private void Start() {
              SetBetContent();
              Player.onLinesCountUpdated += new Player.EventInt(OnLinesCountChanged);
       }

       private void OnLinesCountChanged(int count) {
              SetBetContent();
       }

       /// <summary>
       /// Prints up to two decimals with no trailing zeros. For example, a bet of 0.5 over 20 lines
       /// shows 10, and 0.25 over 3 lines shows 0.75.
       /// </summary>
       private void SetBetContent() {
              float bet = World.player.get_last_bet();
              float lines = World.player.get_last_bet_lines();
              float bet_total = bet * lines;

              if (labelBetTotal != null) {
                     labelBetTotal.text = string.Format("{0:0.##}", bet_total);
              }
       }

       private void on_button_bet() {
              float bet = GameData.next_bet(World.player.get_last_bet(), 1);
              World.player.set_last_bet(bet);
              SetBetContent();
       }

       private void on_button_bet_max() {
              float bet = GameData.max_bet(1);
              World.player.set_last_bet(bet);
              SetBetContent();

              int lines_count = GameData.max_lines(1);
              World.player.set_last_bet_lines(lines_count);
              if (LinesCountManager.Instance.labelLinesCount != null) {
                     LinesCountManager.Instance.labelLinesCount.text = lines_count.ToString();
              }
              UISlotController.instance.Spin();
       }

       private void on_button_on(GameObject sender) {
              sender.transform.localPosition += 2f * Vector3.down;
       }

       private void on_button_ov(GameObject sender) {
              sender.transform.localPosition += 2f * Vector3.up;
       }

       private void OnDestroy() {
              Player.onLinesCountUpdated -= new Player.EventInt(OnLinesCountChanged);
       }
}
