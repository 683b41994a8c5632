/*
 * Turns each touch that begins this frame into an OnMouseDown message on whatever the camera's ray
 * hits, so OnMouseDown handlers such as the Start*Button scripts also respond to taps. Touches are
 * ignored while POPUP_MODE is set.
 */
using UnityEngine;

[System.Serializable]
public class Touch2MouseDown : MonoBehaviour
{
  public virtual void  Update()
{
    if (ApplicationModel.POPUP_MODE == true) {return;}

    RaycastHit hit;
    hit = new RaycastHit();

    for (int i = 0; i < Input.touchCount; i++)
    {        
      if (Input.GetTouch(i).phase == TouchPhase.Began)
       {
         // camera is the Camera component on this object, so the script must sit on a camera.
         Ray ray = camera.ScreenPointToRay(Input.GetTouch(i).position);
         if ( Physics.Raycast(ray, out hit) ) 
         {
           // SendMessage requires a receiver by default, so a hit object without an OnMouseDown
           // handler logs an error.
           hit.transform.gameObject.SendMessage("OnMouseDown");
         }
       }
     }
  }
}
