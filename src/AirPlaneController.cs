/*
 * Moves a UI object along a run of Bézier segments from one sample point to the next, and grows a
 * drawn trail behind it. StartFly stores the line, the trail sprite, the segment range and a
 * finish callback, puts the object on the first sample and turns it toward the second. Update then
 * turns and moves it toward current_target each frame and calls SetNextTarget on arrival.
 * SetNextTarget advances the step and segment, adds the next trail quad and fires the callback
 * after the finish segment. SetPositionMap moves a drag target opposite to the object, within
 * clamped bounds.
 */
using OnePF;
using UnityEngine;

[System.Reflection.Obfuscation(Exclude = true)]
public class AirPlaneController : MonoBehaviour {
	private float speed = 60f;

    private BezierLine line;
    private UIBezierLineSprite line_sprite;
    private int start_segment_id;
    private int finish_segment_id;

    private bool is_flying;
	private Vector3 current_target;

	private BezierSegment current_segment;
	private int current_segment_id;
	private int current_step_in_segment;
	private Transform trans;

    public UIDragObject dragObject;

	private System.Action on_finish_fly;

	private void Awake(){
		trans = transform;
	}

	public void StartFly(UIBezierLineSprite _line_sprite, BezierLine _line, int _start_segment_id, int _finish_segment_id, System.Action _on_finish_fly) {

        line_sprite = _line_sprite;
        line = _line;
        start_segment_id = _start_segment_id;
        finish_segment_id = _finish_segment_id;
        on_finish_fly = _on_finish_fly;

        current_segment_id = start_segment_id;
		current_segment = line.GetSegment(current_segment_id);

		// With current_step_in_segment at 0 this gives step 1, which is t = 0 and the segment's
		// first point; the next line snaps the object onto it.
		SetNextTarget();

        trans.localPosition = current_target;

        SetStartRotation();

        is_flying = true;

        SoundManager.PlayFX("airplane", false, 0.94f, 1f);
    }

	private void SetStartRotation() {
		// Aims at the second sample of the segment: with segments_per_line = 50 this is t = 1/49.
		float new_step_in_segment = 1f / (current_segment.segments_per_line - 1);
		Vector3 point = line.Evaluate(new_step_in_segment, current_segment) + line.transform.localPosition;
		float new_rot = GetRotation(trans.localPosition, point);

        Vector3 rot = trans.localEulerAngles;
        rot.z = new_rot;
        trans.localEulerAngles = rot;
	}

    private void SetNextTarget() {
		current_step_in_segment++;
		// Steps run from 1 to segments_per_line, and step s maps to t = (s-1)/(n-1), so with n =
		// 50 step 1 is t = 0 and step 50 is t = 1. Past the last step the next segment starts at
		// step 1, whose point equals the previous segment's end point.
		if (current_step_in_segment > current_segment.segments_per_line) {
            current_segment_id++;
            // After the finish segment, flying stops and the callback runs once; current_target is
            // left unchanged.
            if(current_segment_id > finish_segment_id) {
                is_flying = false;
				if(on_finish_fly != null) {
					on_finish_fly();
				}
                return;
            }
            current_step_in_segment = 1;
            current_segment = line.GetSegment(current_segment_id);
		}

		float new_step_in_segment = (current_step_in_segment - 1f) / (current_segment.segments_per_line - 1);
		current_target = line.Evaluate(new_step_in_segment, current_segment) + line.transform.localPosition;
		// Keeps the object's own depth so that the arrival check in Update can match the target.
		current_target.z = trans.localPosition.z;

        // Only steps 1 to n-1 add a quad, because sub-segment s spans t from (s-1)/(n-1) to
        // s/(n-1) and the step at t = 1 has no interval after it.
        if(current_step_in_segment <= (current_segment.segments_per_line - 1)){
            line_sprite.FillSubSegment(line, current_segment, current_step_in_segment);
        }
        line_sprite.MarkAsChanged();
    }
		
    private void Update() {
		if (!is_flying) {
			return;
		}

		float new_rot = GetRotation(trans.localPosition, current_target);
		Vector3 rot = trans.localEulerAngles;
		// Turning is limited to 60 degrees per second, separately from the movement speed of 60
		// units per second.
		float step = 60f;
		rot.z = Mathf.MoveTowardsAngle(rot.z, new_rot, step * Time.deltaTime);

		trans.localEulerAngles = rot;
		trans.localPosition = Vector3.MoveTowards(trans.localPosition, current_target, speed * Time.deltaTime);

		// MoveTowards lands on the target once it is within one frame's reach, and only then does
		// the next target get chosen.
		if(trans.localPosition == current_target){
			SetNextTarget();
		}

        SetPositionMap();
    }

    private void SetPositionMap(){
        if(dragObject != null && dragObject.target != null)
        {
            Vector3 pos = trans.localPosition;
            // The drag target moves opposite to the object and is clamped; for example, an object
            // at (500, -100) puts the target at (-400, 100).
            pos.x = Mathf.Clamp(-pos.x, -400, 400);
            pos.y = Mathf.Clamp(-pos.y, -220, 220);
            dragObject.target.transform.localPosition = new Vector3(pos.x, pos.y, dragObject.target.transform.localPosition.z);
        }
    }

	/// <summary>
	/// Returns a z angle in degrees for facing the target. Traced through the branches, it gives 0
	/// for a target straight below, 90 to the right, 180 above and 270 to the left; a target down
	/// and to the right gives 135 - 90 = 45.
	/// </summary>
	private float GetRotation(Vector3 curr_pos, Vector3 targ_pos) {
		float rot = 0;

		if(curr_pos.y > targ_pos.y){
			if(curr_pos.x > targ_pos.x){
				rot = Vector3.Angle(Vector3.right, (curr_pos - targ_pos).normalized) - 90f;
			} else {
				rot = Vector3.Angle(Vector3.left, (targ_pos - curr_pos).normalized) - 90f;
			}
		} else {
			if(curr_pos.x > targ_pos.x){
				rot = Vector3.Angle(Vector3.left, (curr_pos - targ_pos).normalized) + 90f;
			} else {
				rot = Vector3.Angle(Vector3.right, (targ_pos - curr_pos).normalized) + 90f;
			}
		}

		return rot;
	}
}
