/*
 * Shows a face expression on the "FaceExpression" Spine child and hides it again through a
 * SetInterval timer started with 5. Each call destroys the pending timer first, so only the latest
 * expression's hide runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class RoleFaceExpression : MonoBehaviour
{
    SkeletonGraphic sk1;

    SetInterval set;
    // Use this for initialization
    void Start()
    {
        sk1 = transform.Find("FaceExpression").GetComponent<SkeletonGraphic>();
    }

    public void PlayFaceExpression(int faceId)
    {
        // Covers calls made before Start has run.
        if (sk1 == null)
        {
            sk1 = transform.Find("FaceExpression").GetComponent<SkeletonGraphic>();
        }
        sk1.enabled = true;
        if (set != null)
        {
            Destroy(set);
        }
        AnimationManager.Instance.SetBiaoQing(sk1, faceId);
        set = this.gameObject.AddComponent<SetInterval>().StartFun(5, () =>
        {
            sk1.enabled = false;
        });
    }
}
