/*
 * Camera image effect that draws a ripple spreading from the mouse position at the time of the
 * last WATER_WAVE message. That message builds the ripple material and stores the position in
 * viewport units along with the start time. OnRenderImage then pushes the public tuning fields and
 * the elapsed ripple distance into the material every frame. Subscribes in Start and unsubscribes
 * in OnDestroy.
 */
using UnityEngine;
using norlatro;
public class ShaderWaterWave : ShaderBase
{
    private float waveStartTime;
    private Material _Material;//水波Material
    public float distanceFactor = 60f;// 波纹个数
    public float timeFactor = -30f;
    public float totalFactor = 1f;
    public float waveWidth = 0.3f;
    public float waveSpeed = 0.3f;
    private Vector4 startPos = new Vector4(0.5f, 0.5f, 0, 0);//水波波源坐标

    override public void ProcessEvent(MsgBase msg)
    {
        ushort msgId = msg.msgId;
        switch (msgId)
        {
            case (ushort)ShaderMsg.WATER_WAVE:
                {

                    // Each message replaces the material and restarts the ripple.
                    _Material = new Material(Shader.Find("Custom/WaterWave Effect"));//自定义shader文件 
                    Vector2 mousePos = Input.mousePosition;
                    // Y is flipped so the origin is the top left: mouse (480, 270) on a 1920x1080
                    // screen gives (0.25, 0.75).
                    startPos = new Vector4(mousePos.x / Screen.width, 1 - mousePos.y / Screen.height, 0, 0);// 设置当前水波的波源坐标
                    waveStartTime = Time.time;
                }
                break;
        }
    }

    void Start()
    {
        msgIds = new ushort[]{
             (ushort)ShaderMsg.WATER_WAVE
         };
        RegistSelf(this, msgIds);
    }
    
    /// <summary>
    /// Unity calls this only for a camera's object. Until the first WATER_WAVE, _Material is null
    /// and the image is copied through unchanged.
    /// </summary>
    void OnRenderImage(RenderTexture source, RenderTexture destination)//重载OnRenderImage 用于处理图片
    {
        if (_Material != null)
        {
            // The ring grows linearly: 2 s after the message, at waveSpeed 0.3, it sits at
            // distance 0.6.
            float curWaveDis = (Time.time - waveStartTime) * waveSpeed;
            _Material.SetFloat("_distanceFactor", distanceFactor);
            _Material.SetFloat("_timeFactor", timeFactor);
            _Material.SetFloat("_totalFactor", totalFactor);
            _Material.SetFloat("_waveWidth", waveWidth);
            _Material.SetFloat("_curWaveDis", curWaveDis);
            _Material.SetVector("_startPos", startPos);
            Graphics.Blit(source, destination, _Material);//最后传递给渲染器
        }
        else
        {
            Graphics.Blit(source, destination);
        }
    }

    void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }
}
