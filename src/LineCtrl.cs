/*
 * Draws the fishing line as two points, one at the anchor and one at the hook. Near the surface,
 * updateLineIdle draws a straight line; deeper down, updateLine draws a segment of fixed length
 * that trails the hook.
 */
using UnityEngine;

public class LineCtrl : MonoBehaviour {
	// 钓钩锚点
	[HideInInspector]
	public Transform lineAnchor;
	// 钓线系统
	private LineRenderer _lineRenderer;	
	// 轨迹跟随系数
	[SerializeField]
	private float _followCoef = 0.1f;
	// 钓线长度
	[SerializeField]
	private float _lineLength = 10;
	// 钓线宽度
	private float _lineWidth = 0.04f;
	// 钓线颜色
	private Color _lineColor = Color.black;
	

	void Awake () {
		if (GetComponent<LineRenderer>() == null) {
			_lineRenderer = gameObject.AddComponent<LineRenderer>();
		}
		else {
			_lineRenderer = GetComponent<LineRenderer>();
		}

		_lineRenderer.material = new Material(Shader.Find("Sprites/Default"));
		_lineRenderer.sortingOrder = 5;
		_lineRenderer.startWidth = _lineWidth;			// 设置线条初始宽度
		_lineRenderer.endWidth = _lineWidth;			// 设置线条结尾宽度
		_lineRenderer.startColor = _lineColor;			// 设置起始颜色
		_lineRenderer.endColor = _lineColor;			// 设置结尾颜色
	}


	public void updateLineIdle () {
		// 设置线条数量2个顶点（线条的起始端和终端）的世界坐标
		// 这里设置线条两端顶点为锚点坐标和钩子坐标
		_lineRenderer.SetPosition(0, lineAnchor.position);
		_lineRenderer.SetPosition(1, transform.position);
	}


	/// <summary>
	/// The top point starts from last frame's value and moves _followCoef of the way toward the
	/// hook's x; with 0.1, top x 0 and hook x 2, it becomes 0.2. It stays _lineLength above the
	/// hook.
	/// </summary>
	public void updateLine () {
		var tempPos = transform.position;
		var tempAnchorPos = _lineRenderer.GetPosition(0);
		tempAnchorPos.x = Mathf.Lerp(tempAnchorPos.x, tempPos.x, _followCoef);
		tempAnchorPos.y = tempPos.y + _lineLength;

		_lineRenderer.SetPosition(0, tempAnchorPos);
		_lineRenderer.SetPosition(1, tempPos);
	}






}
