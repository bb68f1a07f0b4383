/*
 * Shows one fish in the store grid. OnEnable reads the fish number from the object name, loads its
 * sprite, and shows it either unlocked with its translated name or locked as a black silhouette.
 * Update makes unlocked fish swim back and forth between anchored x -70 and 70.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemCtrl : MonoBehaviour {

	private int _index;
	private float _speedRange; // _speedRange为设置的行进速度，_realSpeed为真实速度。
	private float _realSpeed;
	private Transform _fishImg;
	private RectTransform _fishRectTransform;
	private Transform _nameLab;
	private Image _sourceImg;
	private string _cName;

	private StorePanelCtrl _storePanelCtrl;

	void Awake () {
		_fishImg = transform.Find("FishImg");
		_fishRectTransform = _fishImg.GetComponent<RectTransform>();
		_nameLab = transform.Find("NameLab");
		_sourceImg = GetComponent<Image>();
		// 获取StorePanelCtrl脚本
		_storePanelCtrl = StorePanelCtrl.Instance;
		// Keeps the label's original text, so each OnEnable translates from it and not from text
		// it already translated.
		_cName = _nameLab.GetComponent<Text>().text;
	}

	void OnEnable () {
		_nameLab.GetComponent<Text>().text = _storePanelCtrl.getFishName(_cName);
		_nameLab.GetComponent<Text>().resizeTextForBestFit = GameData.ShowEnglishVersion;
		_getIndex();
		_fishImg.GetComponent<Image>().sprite = Resources.Load("FishSprite/" + _index, typeof(Sprite)) as Sprite;

		if (_storePanelCtrl.getItemLockState(_index)) {
			_sourceImg.sprite = _storePanelCtrl.unlockSprite;
			_fishImg.GetComponent<Image>().color = new Color(1f, 1f, 1f);
			_nameLab.gameObject.SetActive(true);
		}
		else {
			_sourceImg.sprite = _storePanelCtrl.lockSprite;
			_fishImg.GetComponent<Image>().color = new Color(0f, 0f, 0f);
			_nameLab.gameObject.SetActive(false);
		}


	}

	void Start () {
		// A negative value from -15 to -5, so the fish first swims left; past -70 it turns and
		// swims right at the same speed.
		_speedRange = -Random.Range(5f, 15f);
		_realSpeed = _speedRange;
	}


	void Update () {
		// 横向边界
		if (_fishRectTransform.anchoredPosition.x < -70) {
			_fishImg.localScale = new Vector3(-1, 1, 1);
			_realSpeed = -_speedRange;
		}
		if (_fishRectTransform.anchoredPosition.x > 70) {
			_fishImg.localScale = new Vector3(1, 1, 1);
			_realSpeed = _speedRange;
		}


		if (_storePanelCtrl.getItemLockState(_index)) {
			_fishSwim(_realSpeed);
		}
	}

	// 通过脚本挂载的gameobject的名字获取获取index
	private void _getIndex () {
		// "Item (12)" splits into "Item ", "12" and "", so the number is 12; a name without
		// parentheses gives 1.
		if (transform.name.Contains("(") || transform.name.Contains(")")) {
			var tempName = gameObject.name.Split('(', ')')[1];
			_index = int.Parse(tempName);
		}
		else {
			_index = 1;
		}
	}


	private void _fishSwim (float hor) {
		_fishImg.position += new Vector3(hor, 0, 0) * Time.deltaTime;
	}


}
