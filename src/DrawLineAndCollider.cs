using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns each mouse stroke into a LineRenderer object that falls as a rigid body once the button is
/// released.
/// </summary>
public class DrawLineAndCollider : MonoBehaviour
{
    //game object chua line de ve
    private GameObject draw;

    /// <summary>
    /// Counter used only to give each drawn object a distinct name.
    /// </summary>
    private int index;

    //line de ve => nguoi dùng vẽ
    private LineRenderer line;

    //BoxCollider dat vuot qua line
    private BoxCollider2D boxCollider;

    //Rigidbody de tai cho drawObj
    private Rigidbody2D body;

    bool isMousePress = false;

    private Vector3 mousePosition;

    Vector3 endPoint;

    //struct chua 2 tọa độ xác định mỗi line
    private struct myline
    {
        public Vector3 startPoint;
        public Vector3 endPoint;
    }

    private myline[] lines;

    [SerializeField]
    List<Vector3> pointsList;    

    // Use this for initialization
    void Start()
    {
        // Points of the current stroke, in world space, collected every frame while the button is
        // held.
        pointsList = new List<Vector3>();
    }

    // Update is called once per frame
    void Update()
    {
        // No drawing while paused, so strokes cannot be made behind the request, pause or win
        // panels.
        if(GameManagers.instance.isGamePause)
        {
            return;
        }

        if(Input.GetMouseButton(0))
        {
            mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Z is flattened to 0 so all points lie on the 2D physics plane.
            mousePosition.z = 0;
            pointsList.Add(mousePosition);             
            
        }

        if(Input.GetMouseButtonDown(0))
        {
            isMousePress = true;            
        }

        if(Input.GetMouseButtonUp(0))
        {
            isMousePress = false;
            // A press made while paused started no stroke, so its points are dropped.
            if (draw == null)
            {
                pointsList.Clear();
                return;
            }
            endPoint = Camera.main.ScreenToViewportPoint(Input.mousePosition);

            // Colliders are built from pointsList before it is cleared below; reversing the order
            // leaves the shape with no colliders.
            AddCollider();
            draw = null;
            
            // Switching to local space keeps the drawn line attached to the body as it falls.
            line.useWorldSpace = false;
            // The body stays kinematic while drawing so it does not fall mid-stroke.
            body.isKinematic = false;
            line.SetColors(Color.green, Color.green);

            if(pointsList.Count > 0)
            {
                pointsList.Clear();
            }                       
        }

        if(isMousePress)
        {
            //draw obj
            if (draw == null)
            {
                CreateNewDrawObject();
            }

            DrawLineOnMouse();            
        }
    }

    //hàm tạo obj mới
    private void CreateNewDrawObject()
    {
        draw = new GameObject("Obj" + index);

        line = draw.AddComponent<LineRenderer>();
        body = draw.AddComponent<Rigidbody2D>();

        body.isKinematic = true;
        line.useWorldSpace = true;

        index++;
    }

    //hàm vẽ line
    private void DrawLineOnMouse()
    {
        //tạo color đen cho line
        line.material = new Material(Shader.Find("Diffuse"));
        line.SetColors(Color.black, Color.black);

        line.SetWidth(.2f, .2f);

        //keo toi day la het danh sach doi voi 1 net ve => trong pointsl theo trinh tu thoi gian o1->on
        line.SetVertexCount(pointsList.Count);

        for (int i = 0; i < pointsList.Count; i++)
        {
            line.SetPosition(i, pointsList[i]);
        }
    }    

    //Thêm collider vào line
    private void AddCollider()
    {
        // One box per pair of neighbouring points; a stroke of 5 points gives 4 boxes.
        lines = new myline[pointsList.Count - 1];

        for (int i = 0; i < pointsList.Count - 1; i++)//kiem tra tung doan line khac nhau
        {
            lines[i].startPoint = pointsList[i];
            lines[i].endPoint = pointsList[i + 1];

            boxCollider = new GameObject("Collider").AddComponent<BoxCollider2D>();
            // Boxes are children of the line so they move with its rigid body.
            boxCollider.transform.parent = line.transform;// collider la con cua line

            //chu y. stard end!=0
            // khoang cach giua startPoint va endPoint
            float lineLength = Vector3.Distance(lines[i].startPoint, lines[i].endPoint);

            // position
            Vector3 midpoint;
            midpoint = lines[i].startPoint + lines[i].endPoint;
            // Each box is centred on its segment, for example (0,0) to (2,2) gives (1,1).
            midpoint /= 2;

            // dat midpointa cho collider
            boxCollider.transform.position = midpoint;

            //khoi tao kich co collider trung khop voi line
            boxCollider.size = new Vector2(lineLength, .2f);

            // Segments shorter than 0.001 are disabled, which also keeps the slope division below
            // from running on repeated points.
            if(boxCollider.size.x <= 0.001f)
            {
                boxCollider.gameObject.SetActive(false);                
            }
            else
            {
                //roatation
                float angle;

                // Slope magnitude rise over run; its sign is set below from the direction of the
                // segment.
                angle = Mathf.Abs(lines[i].startPoint.y - lines[i].endPoint.y) / Mathf.Abs(lines[i].startPoint.x - lines[i].endPoint.x);

                if ((lines[i].startPoint.y < lines[i].endPoint.y && lines[i].startPoint.x > lines[i].endPoint.x)
                    || (lines[i].endPoint.y < lines[i].startPoint.y && lines[i].endPoint.x > lines[i].startPoint.x))
                {
                    // Down-right or up-left segments get a negative slope, so Atan returns a
                    // clockwise angle.
                    angle *= -1;
                }

                // Atan of the slope gives the angle in degrees; a slope of 1 gives 45.
                angle = Mathf.Rad2Deg * Mathf.Atan(angle);// tham khao cong thuc

                boxCollider.transform.Rotate(0, 0, angle);
            }
        }
    }
}
