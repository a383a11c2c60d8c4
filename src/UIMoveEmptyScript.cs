/*
 * MonoBehaviour with no state; its only method returns the component itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIMoveEmptyScript : MonoBehaviour
{

    public UIMoveEmptyScript UImoveEmptyScript()
    {
        return this;
    }

}
