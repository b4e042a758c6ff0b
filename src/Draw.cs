/*
 * Turns a mouse drag into a physics object. While the left button is held, Update records world
 * points, builds a GameObject with a LineRenderer and a kinematic Rigidbody2D, and redraws the
 * line through every point each frame. On release, AddCollider lays a rotated BoxCollider2D over
 * each segment. The body is then made dynamic with mass equal to the seconds held, so the drawn
 * shape falls. The fields pointsList, draw and timePress carry state across frames and are reset
 * after each stroke.
 */
using UnityEngine;
using System.Collections.Generic;

public class Draw : MonoBehaviour {

	/// <summary>
	/// Object of the stroke in progress. It is null between strokes, which is what makes the next
	/// pressed frame build a new one.
	/// </summary>
	GameObject draw;
	int index;
	LineRenderer line;
	BoxCollider2D boxCollider;
	Rigidbody2D body;

	bool isMousePress;
	Vector3 mousePosition;
	Vector3 endPoint;

	[SerializeField]
	float timePress;
	[SerializeField]
	List<Vector3> pointsList;

	struct myline
	{
		public Vector3 startPoint;
		public Vector3 endPoint;
	};
	myline[] lines;

	void Start()
	{
		pointsList = new List<Vector3>();
	}

	void Update()
	{
		if (GameManagers.instance.isGamePause) {
			return;
		}

		// The press is taken before the cut-off below can return, so a stroke may start under it.
		if(Input.GetMouseButtonDown(0))
		{
			isMousePress = true;
		}
		if(Input.GetMouseButton(0))
		{
			mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mousePosition.z = 0;
			// Points at or below y = -0.25 are not recorded, and the return also skips the timer
			// and the redraw for that frame.
			if (mousePosition.y > -0.25f) {
				pointsList.Add(mousePosition);
			} else {
				return;
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			isMousePress = false;
			// A press made while paused started no stroke, so its points are dropped.
			if(pointsList.Count < 1 || draw == null)
			{
				pointsList.Clear();
				return;
			}
			endPoint = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			AddCollider();
			draw = null;
			// A new GameObject sits at the world origin, so switching to local space keeps the
			// line in place while letting it move with the body.
			line.useWorldSpace = false;
			// Seconds held become the mass, so a 1.5 s drag gives mass 1.5.
			body.mass = timePress;
			body.isKinematic = false;
			line.SetColors(Color.green,Color.green);
			if(pointsList.Count > 0)
			{
				pointsList.Clear();
				timePress = 0;
			}
		}

		if(isMousePress)
		{
			timePress += Time.deltaTime;
			if(draw == null)
			{
				CreateNewDrawObject();
			}
			DrawLineOnMouse();
		}
	}

	void CreateNewDrawObject()
	{
		if (pointsList.Count < 1) {
			return;
		}
		draw = new GameObject("Obj" + index);
		line = draw.AddComponent<LineRenderer>();
		body = draw.AddComponent<Rigidbody2D>();
		body.isKinematic = true;
		line.useWorldSpace = true;
		index++;
	}

	void DrawLineOnMouse()
	{
		if(pointsList.Count < 1)
		{
			return;
		}
		line.material = new Material(Shader.Find("Diffuse"));
		line.SetColors(Color.black, Color.black);
		line.SetWidth(0.2f, 0.2f);
		line.SetVertexCount(pointsList.Count);

		for(int i = 0; i < pointsList.Count; i++)
		{
			line.SetPosition(i, pointsList[i]);
		}
	}

	void AddCollider()
	{
		if(pointsList.Count < 1)
		{
			return;
		}
		// Each neighbouring pair of points becomes one segment, so n points give n - 1 colliders
		// and a single point gives none.
		lines = new myline[pointsList.Count - 1];
		for (int i = 0; i < pointsList.Count - 1; i++)
		{
			lines[i].startPoint = pointsList[i];
			lines[i].endPoint = pointsList[i + 1];

			boxCollider = new GameObject("Collider").AddComponent<BoxCollider2D>();
			// Each collider is parented to the line object, so it falls with the body.
			boxCollider.transform.parent = line.transform;

			//điều chỉnh box-collider
			float length = Vector3.Distance(lines[i].startPoint, lines[i].endPoint);
			Vector3 midPoint = (lines[i].startPoint + lines[i].endPoint) / 2;
			boxCollider.transform.position = midPoint;
			boxCollider.size = new Vector2(length, 0.2f);
			// Segments of 0.001 or shorter are switched off rather than rotated.
			if(boxCollider.size.x <= 0.001f)
			{
				boxCollider.gameObject.SetActive(false);
			}
			else
			{
				//tính góc xoay: 
				float angle = (Mathf.Abs(lines[i].startPoint.y - lines[i].endPoint.y)) / (Mathf.Abs(lines[i].startPoint.x - lines[i].endPoint.x));
				// The slope is taken unsigned, then negated when x and y change in opposite
				// directions. From (0,1) to (1,0) it gives -1, which atan turns into -45 degrees;
				// (0,0) to (1,1) gives 45. A vertical segment divides by zero, giving infinity and
				// 90 degrees.
				if ((lines[i].startPoint.y < lines[i].endPoint.y && lines[i].startPoint.x > lines[i].endPoint.x) || (lines[i].endPoint.y < lines[i].startPoint.y && lines[i].endPoint.x > lines[i].startPoint.x))
				{
					angle *= (-1);
				}
				angle = Mathf.Rad2Deg * (Mathf.Atan(angle));
				boxCollider.transform.Rotate(0, 0, angle);
			}
		}
	}
}
