/*
 * Catches fish on the hook. While the state is Up, each fish that touches the hook's trigger
 * collider is scored, unlocked and made a child of the hook, and a coroutine freezes it and starts
 * it swinging. Once the catch count reaches GameData.GetNet(), the hook records its position for
 * GameManager and switches the state to SpeedUp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HookCtrl : MonoSingleton<HookCtrl>
{

	[HideInInspector]
	public Vector3 speedUpPos;
	

	[HideInInspector]
	public List<Transform> fishList = new List<Transform>();


	void Start () {
		if (GetComponent<BoxCollider2D>() == null) {
			gameObject.AddComponent<BoxCollider2D>();
		}
		GetComponent<BoxCollider2D>().isTrigger = true;
	}
	

	public void setHookStartPos (Vector3 hookStartPos) {
		transform.position = hookStartPos;
	}


	void OnTriggerEnter2D (Collider2D col) {
		if (GameState.currentState == GameState.State.Up && col.CompareTag("Fish")) {
			var tempIndex = col.GetComponent<FishCtrl>().fishIndex;
			// An index above 30 is reduced by 30 and scores 200 per step, so 35 gives 1000;
			// otherwise index 7 gives 700.
			if (tempIndex > 30) {
				AudioManager.Instance.playWhichClip((int)Sound.HOLY);
				tempIndex -= 30;
				CollectPanelCtrl.Instance.showFloatingText(tempIndex * 200, col.transform.position);
			}
			else {
				AudioManager.Instance.playWhichClip((int)Sound.GET);
				CollectPanelCtrl.Instance.showFloatingText(tempIndex * 100, col.transform.position);
			}
			GameData.UnlockWhichFish(tempIndex);


			var tempTransform = col.transform;
			fishList.Add(tempTransform);
			tempTransform.parent = this.transform;
			tempTransform.localPosition = Vector3.zero - new Vector3(0, 0.7f, 0);

			// 捕获数量达到上限，上升并计算结果
			if (fishList.Count == GameData.GetNet()) {
				// speedUp前捕获钩子的位置
				speedUpPos = transform.position;
				GameState.currentState = GameState.State.SpeedUp;
				AudioManager.Instance.playWhichClip((int)Sound.SPEEDUP);
			}

			StartCoroutine(_delayHandle());
		}
	}


	/// <summary>
	/// Waits one frame, then hides the fish three places earlier, so only the newest three stay
	/// visible. The swing goes -20, 20, 0 degrees over 2 seconds and loops forever.
	/// </summary>
	private IEnumerator _delayHandle () {
		var fish = fishList[fishList.Count - 1]; 
		fish.GetComponent<Rigidbody2D>().simulated = false;
		fish.GetComponent<BoxCollider2D>().enabled = false;

		yield return null;

		var place = fishList.IndexOf(fish);
		if (place > 2) {
			fishList[place - 3].GetComponent<SpriteRenderer>().enabled = false;
		}

		var tempSeq = DOTween.Sequence();
		tempSeq.Append(fish.DOLocalRotate(new Vector3(0, 0, -20), 0.5f));
		tempSeq.Append(fish.DOLocalRotate(new Vector3(0, 0, 20), 1f));
		tempSeq.Append(fish.DOLocalRotate(new Vector3(0, 0, 0), 0.5f));
		tempSeq.SetLoops(-1);

	}


}
