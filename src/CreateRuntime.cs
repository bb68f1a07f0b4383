using UnityEngine;

public class CreateRuntime : MonoBehaviour {

	public AnimationCurve curve = new AnimationCurve();

	// Use this for initialization
	void Start () {
		Keyframe[] ks = new Keyframe[3];
		ks[0] = new Keyframe(0f,0f);
		ks[1] = new Keyframe(1f,1f);
		ks[2] = new Keyframe(2f,0f);
		
		// The curve rises from 0 to 1 over one second and falls back by two; PingPong wrap repeats
		// this outside that range.
		curve = new AnimationCurve(ks);
		//Post and Pre define what behavior the curve has after it reaches the last keyframe.
		curve.preWrapMode = WrapMode.PingPong;
		curve.postWrapMode = WrapMode.PingPong;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Swings the object between x 0 and 1 at a fixed y of -10.
		transform.position = new Vector3(curve.Evaluate(Time.time), -10, 0);
	}
}
