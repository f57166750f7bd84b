/*
 * Stores a path as cubic Bézier segments held in three parallel serialized arrays: the end points,
 * one sample count per segment, and two control points per segment. Segment i uses points i and
 * i+1, tangents 2i and 2i+1, and segments_per_line[i]. GetSegment copies these into a
 * BezierSegment, ApplaySegment writes one back, and Evaluate samples it. The root is used only to
 * scale the editor gizmo drawing.
 */
using UnityEngine;

[System.Reflection.Obfuscation(Exclude = true)]
public class BezierLine : MonoBehaviour {
	public UIRoot root;
	[HideInInspector]
	public int current_segment_id = 0;

	[SerializeField]
	public Vector3[] points = new Vector3[0];

	[SerializeField]
	public int[] segments_per_line = new int[0];

	[SerializeField]
	public Vector3[] tangents = new Vector3[0];
	
	private void Awake(){
		if(root == null){
			root = ScreenManager.get_root();
		}
	}

	/// <summary>
	/// On an empty line, the first call inserts the origin as point 0, so one call leaves 2 points,
	/// 1 segment and 2 tangents. Each call adds one segment with 50 samples and control points
	/// offset by (1,1,0) from its two ends.
	/// </summary>
	public void AddPoint(Vector3 point){
		if(points.Length == 0){
			System.Array.Resize(ref points, 1);
			points [0] = Vector3.zero;
		}
		int length = points.Length;
		System.Array.Resize(ref points, length + 1);
		length++;
		System.Array.Resize(ref segments_per_line, length-1);
		System.Array.Resize(ref tangents, (length-2) * 2 + 2);
		
		points [points.Length - 1] = point;
		segments_per_line [segments_per_line.Length - 1] = 50;
		
		tangents [tangents.Length - 2] = points [points.Length - 2] + new Vector3(1, 1, 0);
		tangents [tangents.Length - 1] = points [points.Length - 1] + new Vector3(1, 1, 0);

	}
	
	public BezierSegment GetSegment(int idx) {
		// Indices at or past the segment count return null; negative indices are not checked here.
		if(idx >= segments_per_line.Length){
			return null;
		}

		return new BezierSegment{
			index = idx,
			point1 = points[idx],
			point2 = points[idx+1],
			tangent1 = tangents[idx*2],
			tangent2 = tangents[idx*2 + 1],
			segments_per_line = segments_per_line[idx]
		};
	}

	public void SetCurrentSegment(int i) {
		current_segment_id = i;
	}

	public void ApplaySegment(BezierSegment bs){
		int i = bs.index;
		points[i] = bs.point1;
		points[i+1] = bs.point2;
		tangents[i*2] = bs.tangent1;
		tangents[i*2 + 1] = bs.tangent2;
		segments_per_line [i] = bs.segments_per_line;
	}
	
	public Vector3 Evaluate(float t, BezierSegment segment) {
		float u = 1.0f - t;
		// Cubic Bernstein form: t = 0 gives point1, t = 1 gives point2, and tangent1 and tangent2
		// act as the inner control points.
		return u * u * u * segment.point1 + 3f * t * u * u * segment.tangent1 + 3f * t * t * u * segment.tangent2 + t * t * t * segment.point2;
	}

	public void OnDrawGizmosSelected(){
		for(int i = 0; i < segments_per_line.Length; i++){
			Gizmos.color = i== current_segment_id? Color.green : Color.blue;
			BezierSegment bs = GetSegment(i);
			// Draws n-1 lines between the n samples, with the current segment shown in green.
			for (int j = 1; j < bs.segments_per_line; j++) {
				float t0 = (1f * (j - 1)) / (bs.segments_per_line - 1);
				float t1 = 1f * (j) / (bs.segments_per_line - 1);
				Gizmos.DrawLine(Evaluate(t0, bs) * root.GetScaleCoeff(), Evaluate(t1, bs) * root.GetScaleCoeff());
			}
		}
	}
}


public class BezierSegment{
	public int index;
	public Vector3 point1;
	public Vector3 tangent1;
	public Vector3 point2;
	public Vector3 tangent2;

	public int segments_per_line;
}
