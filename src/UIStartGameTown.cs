/*
 * On Start it calls UIStartShow, whose body is empty.
 */
using UnityEngine;

public class UIStartGameTown :UIBase {
    private void Start()
    {
        UIStartShow();
    }
    private void UIStartShow()
    {

    }
}
