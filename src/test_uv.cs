using UnityEngine;

/// <summary>
/// Scrolls the first material's main texture offset each frame, so the texture appears to slide at
/// x1speed and y1speed units per second.
/// </summary>
public class test_uv : MonoBehaviour
{
    public float x1speed;
    public float y1speed;
    Vector2 v1;

    // Start is called before the first frame update
    void Start()
    {
        v1 = Vector2.zero;
    }

    // Update is called once per frame
    void Update()
    {
        // The offset accumulates without wrapping, so it keeps growing for as long as the object
        // is active.
        v1.x += Time.deltaTime * x1speed;
        v1.y += Time.deltaTime * y1speed;
        GetComponent<Renderer>().materials[0].mainTextureOffset = v1;


    }
}
