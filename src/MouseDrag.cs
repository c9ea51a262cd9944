/*
 * Moves this object with the mouse while dragged. OnBeginDrag starts PosUpdate, which each frame
 * stores the mouse movement since the last frame in pos, OnDrag adds that movement to the
 * position, and OnEndDrag stops the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

//鼠标拖动
public class MouseDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    bool _isDrag = false;
    bool _isMouseDown = false;
    Vector3 pos;
    Vector3 office;

    //鼠标点击并开始拖动的瞬间
    public void OnBeginDrag(PointerEventData eventData)
    {
        // No offset until PosUpdate has measured one for this drag, so an earlier drag's last move is not repeated.
        pos = Vector3.zero;

        StartCoroutine("PosUpdate");

        _isDrag = true;
        StartCoroutine(OpenIsMouseDown());
    }
    //计算偏移，声明一个差值和前一帧当前的真实位置，offest=LastMousePosition-mousePosition
    IEnumerator PosUpdate()
    {
        while (true)
        {

            if (_isDrag)
            {
                if (_isMouseDown)
                {
                    pos = office - Input.mousePosition;
                }
                office = Input.mousePosition;
            }
            yield return null;
        }
    }

    IEnumerator OpenIsMouseDown()
    {
        // Waits one frame so PosUpdate first records office from the current mouse before any
        // delta is taken from it.
        yield return 0;
        _isMouseDown = true;
    }

    //开始拖动
    public void OnDrag(PointerEventData eventData)
    {
        // pos is previous minus current mouse, so subtracting it adds the movement: mouse x going
        // from 100 to 110 gives pos.x of -10 and moves the object +10.
        Vector3 mousePos = transform.position - pos;
        //当前对象=对象位置-offest
        transform.position = mousePos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        _isDrag = false;
        _isMouseDown = false;
        StopCoroutine("PosUpdate");
    }

}
