/*
 * Turns one touch at a time into pick, tap and drag events for objects on a single layer. Init
 * supplies the camera, layer mask, a scale vector and the callback. Update then raycasts once per
 * press and, once the finger moves up, lifts a reusable copy of the hit object along -z and makes
 * it follow the finger. On release it reports the object's instance ID with one of the action
 * codes and clears the press state.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ControlObjByTouch : MonoBehaviour {
    /// <summary>
    /// Action codes are passed as the callback's second argument; the first is the touched object's
    /// instance ID, or 0 together with ACTION_NONE.
    /// </summary>
    private const int ACTION_MOUSE_DOWN = 1;
    private const int ACTION_MOUSE_UP = 2;
    private const int ACTION_DRAGING = 3;
    private const int ACTION_NONE = 4;

    private Camera _cam;
    private Transform clickedObj;       //被选中的物体
    private LayerMask canDrag;          //可选中的图层
    private Vector3 offset;
    private bool isSelected;
    private Vector3 targetScreenPoint;  //物体屏幕坐标
    private Transform dragTmpObj;     //拖拽时生成的临时对象
    private Vector3 touchPosition;      //手指位置
    private Vector3 originalTouchPosition;  //初始触碰位置
    private bool pressDown;             //手指是否触碰
    private bool beginDrag;         //是否开始拖拽
    private System.Action<int , int> selectCallback;    //选中物体后返还数据的回调
    /// <summary>
    /// Set by Init; y is the world height the copy must rise above the original for a release to
    /// count as ACTION_DRAGING, and z scales the copy's offset along -z.
    /// </summary>
    private Vector3 objScale;
    /// <summary>
    /// Until Init has run, Update returns right after the UI check.
    /// </summary>
    private bool _init = false;



    public void Init(string camName , string layerName,  float sX,float sY , float sZ , System.Action<int , int> callback)
    {
        // GameObject.Find only finds active objects; this camera is used for the raycast and for
        // every screen/world conversion.
        _cam = GameObject.Find(camName).GetComponent<Camera>();
        // Mask holding only the named layer, so the raycast ignores every other layer.
        canDrag = 1 << LayerMask.NameToLayer(layerName);
        objScale = new Vector3(sX , sY , sZ);
        selectCallback = callback;
        _init = true;
    }

    void Update() {


        //鼠标按下时，UI响应优先于场景响应
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            // A press over UI counts as pressed, so its later frames select nothing.
            if (Input.touchCount > 0
                ? EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)
                : EventSystem.current.IsPointerOverGameObject())
            {
                pressDown = true;
                return;
            }

        }
        if (!_init)
        {
            return;
        }
        // Only touches drive selection; on any frame with no touch, the release branch runs and
        // resets state.
        var touch = Input.touchCount > 0;
        if (touch) {
            //拖拽关卡模式有一个选中状态，选中后滑动才能拖拽
            touchPosition = Input.GetTouch(0).position;
            // pressDown makes the raycast run once per press; it stays true until a frame with no
            // touch.
            if (!pressDown)
            {
                pressDown = true;
                //按下时获取被选中的对象
                if (GetGameObj(_cam, touchPosition))
                {
                    //以第一次选取到的点作为初始touch点
                    originalTouchPosition = touchPosition;
                }
                else if (selectCallback != null) {
                    selectCallback(0 , ACTION_NONE);
                }
            }
            //如果选中了某物体 则会返回一个对象的transform
            //分为四个状态 点击、滑动打出、拖拽中、停止拖拽

            //判定为拖拽
            if (isSelected && !beginDrag && touchPosition.y - originalTouchPosition.y > 1f)
            {
                // The drag starts once the finger is more than 1 pixel above the first hit point
                // (screen y grows upward), e.g. hit at y=300 and now at y=302; moving down or
                // sideways never starts it.
                beginDrag = true;
                //********* 做一个临时对象 用来显示拖拽的效果
                if (dragTmpObj == null)
                {
                    // The copy is created once and reused by later drags; only its mesh, pose and
                    // scale are refreshed below.
                    dragTmpObj = CommonFunction.InstantiateGameObject(clickedObj.gameObject , null).transform;
                }
                dragTmpObj.GetComponent<MeshFilter>().sharedMesh = clickedObj.GetComponent<MeshFilter>().sharedMesh;
                dragTmpObj.gameObject.SetActive(true);
                // Placed 10 × objScale.z units along -z from the original, e.g. sZ=0.5 gives 5
                // units.
                dragTmpObj.position = clickedObj.position + Vector3.back * objScale.z * 10f;
                dragTmpObj.rotation = clickedObj.rotation;
                dragTmpObj.localScale = clickedObj.lossyScale;
                targetScreenPoint = _cam.WorldToScreenPoint(dragTmpObj.position);
                // offset keeps the grab point fixed so the copy does not jump to the finger, and
                // targetScreenPoint.z keeps its camera depth for the rest of the drag.
                offset = dragTmpObj.transform.position - _cam.ScreenToWorldPoint(new Vector3(touchPosition.x, touchPosition.y, targetScreenPoint.z));
            }
            //拖拽中
            if (beginDrag)
            {
                Vector3 pos = new Vector3(touchPosition.x, touchPosition.y, targetScreenPoint.z);
                Vector3 curPosition = _cam.ScreenToWorldPoint(pos);
                dragTmpObj.position = curPosition + offset;

            }
        }
        else {

            //返还选中物体数据
            if (selectCallback != null)
            {
                if (beginDrag)
                {
                    //拖拽的位置大于抬高的高度则认为走完拖拽流程，出牌动作
                    if (dragTmpObj.position.y - clickedObj.position.y > objScale.y)
                    {
                        // A release with the copy more than objScale.y above the original counts
                        // as a finished drag, e.g. sY=0.2 and a rise of 0.3 gives ACTION_DRAGING;
                        // a smaller rise gives ACTION_MOUSE_UP.
                        selectCallback(clickedObj.gameObject.GetInstanceID() , ACTION_DRAGING);
                    }
                    else
                    {
                        selectCallback(clickedObj.gameObject.GetInstanceID() , ACTION_MOUSE_UP);
                    }
                }
                else if (isSelected)
                {
                    // A press that hit an object but never dragged reports ACTION_MOUSE_DOWN on
                    // release.
                    selectCallback(clickedObj.gameObject.GetInstanceID() , ACTION_MOUSE_DOWN);
                }
            }
            //重置各状态
            beginDrag = false;
            // Clearing pressDown lets the next touch raycast again; clickedObj keeps its old
            // value, but isSelected guards its use.
            pressDown = false;
            isSelected = false;
            if (dragTmpObj != null)
            {
                // The copy is hidden, not destroyed, so the next drag can reuse it.
                dragTmpObj.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 获取选中的物体
    /// </summary>
    bool GetGameObj(Camera cam, Vector3 position) {
        // Casts from the camera through the screen point up to 20 units against the canDrag layer;
        // on a miss, isSelected and clickedObj are left unchanged.
        Ray clickRay = cam.ScreenPointToRay(position);
        RaycastHit hit;
        if (Physics.Raycast(clickRay, out hit, 20f, canDrag))
        {
            isSelected = true;
            // The collider's own object is taken, and the drag code reads its MeshFilter, so the
            // collider must sit on the object that carries the mesh.
            clickedObj = hit.collider.gameObject.transform;
            return true;
        }
        return false;
    }

}
