/*
 * CameraLogic moves the camera in response to messages 18001 to 18006. Some messages set the
 * movement bounds: fixed values for town and PvE maps, or a WarFogMixMapSheet row for
 * strategic-map battles. Others pan the camera by an offset or move it to a target. The four bound
 * fields are shared state. The bound messages write them, and CameraMove and SetCameraPos clamp
 * against them, so a bound message has to arrive before any move.
 */
using DG.Tweening;
using UnityEngine;

#region 自定义类
/// <summary>
/// 地图
/// </summary>
public class CameraMoveRange
{
    public float moveMixX;
    public float moveMaxX;
    public float moveMixY;
    public float moveMaxY;
    public CameraMoveRange()
    {
    }
}
#endregion



/// <summary>
/// 单局战斗地图摄像机逻辑
/// </summary>
public class CameraLogic : CameraBase
{
    /// <summary>
    /// Assigned in Start. Message 18001 returns early while it is still null.
    /// </summary>
    private Camera camera1;
    public Vector3 offset;
    public float moveMixX;
    public float moveMaxX;
    public float moveMixY;
    public float moveMaxY;
    public Vector3 cameraCurrentPos;
    private Transform cameraPos;
    public float count = 0.1f;
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case 18001:
                MsgBaseObject nva = (MsgBaseObject)msg;
                if (camera1 == null)
                {
                    return;
                }
                // data and data1 have to be boxed floats, because unboxing a boxed int to float
                // throws InvalidCastException.
                float offseX = (float)nva.data;
                float offsetY = (float)nva.data1;
                CameraMove(offseX, offsetY);
                break;
            case 18002://城镇
                moveMixX = -1185; 
                moveMaxX = -1000;
                moveMixY = 440;
                moveMaxY = 920;
                break;
            case 18003://城镇
            // 18003 has no body, so it falls through and gets the same bounds as 18005.
            case 18005://PvE (CameraMoveRangePve)
                 moveMixX = -4300;
                 moveMaxX = 2200;
                 moveMixY = -3800;
                 moveMaxY = 1200;
                break;
            case 18004://战略地图战斗
                MsgBaseObject msgchange = (MsgBaseObject)msg;
                // data has to be a boxed int. Its string form is the key for the sheet lookup.
                int data3 = (int)msgchange.data;
                WarFogMixMapSheet wfmms = WarFogMixMapSheet.Get(data3.ToString());
                moveMaxX = wfmms.CameraMaxX;
                moveMaxY = wfmms.CameraMaxY;
                moveMixX = wfmms.CameraMinX ;
                moveMixY = wfmms.CameraMinY;
                break;
            case 18006://摄像机摄像角色
                MsgBaseObject msg2 = (MsgBaseObject)msg;
                Transform trs = (Transform)msg2.data;
                // The target is the transform's local position plus the role's local position, so
                // x 100 on a role at x 300 gives 400 before clamping.
                float posx1= trs.localPosition.x + TerrainManager.Instance.role.transform.localPosition.x;
                float posy1 = trs.localPosition.y + TerrainManager.Instance.role.transform.localPosition.y;
                SetCameraPos(posx1, posy1);
                break;
        }
    }
  

    /// <summary>
    /// 移动相机
    /// </summary>
    /// <param name="offseX"></param>
    /// <param name="offsetY"></param>
    public void CameraMove(float offseX, float offsetY)
    {
        // Adds the offsets to the current local position and clamps each axis on its own, keeping
        // z. With town bounds, x −1050 with offset −200 gives −1250, which is clamped to −1185.
        float posx;
        float posy;
        posx = camera1.transform.localPosition.x + offseX;
        posy = camera1.transform.localPosition.y + offsetY;
        if (posx >= moveMaxX)
        {
            posx = moveMaxX;
        }
        else if (posx <= moveMixX)
        {
            posx = moveMixX;
        }

        if (posy >= moveMaxY)
        {
            posy = moveMaxY;
        }
        else if (posy <= moveMixY)
        {
            posy = moveMixY;
        }
        Vector3 posAfter = new Vector3(posx, posy, camera1.transform.localPosition.z);
        camera1.transform.localPosition = posAfter;
    }

    /// <summary>
    /// 缩放视野
    /// </summary>
    /// <param name="num"></param>
    private void ChangeCameraView(int num)
    {
        // cameraPos is camera1's transform. Scrolling up adds num to z, and scrolling down
        // subtracts it.
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            cameraPos.localPosition = new Vector3(cameraPos.localPosition.x, cameraPos.localPosition.y, cameraPos.localPosition.z + num);
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            cameraPos.localPosition = new Vector3(cameraPos.localPosition.x, cameraPos.localPosition.y, cameraPos.localPosition.z - num);
        }
    }

    /// <summary>
    /// Sets an absolute position, clamped the same way as CameraMove.
    /// </summary>
    private void SetCameraPos(float posx, float posy)
    {
        if (posx >= moveMaxX)
        {
            posx = moveMaxX;
        }
        else if (posx <= moveMixX)
        {
            posx = moveMixX;
        }
        if (posy >= moveMaxY)
        {
            posy = moveMaxY;
        }
        else if (posy <= moveMixY)
        {
            posy = moveMixY;
        }
        camera1.transform.localPosition = new Vector3(posx, posy, camera1.transform.localPosition.z);
    }


    void Start()
    {
        camera1 = GetComponent<Camera>();
        cameraPos = camera1.transform;
        cameraCurrentPos = camera1.transform.position;
        // The order of the IDs does not matter; each ID is registered to this handler.
        msgIds = new ushort[] { 18001,  18002, 18006, 18003, 18004, 18005 };
        RegistSelf(this, msgIds);
    }
    private void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }

}
