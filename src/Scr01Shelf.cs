/*
 * Cabinet with a top and a bottom door: each tap swaps the closed-door object for the open one, or
 * back, and plays the shelf sound; Scr01ShelfInit closes both silently.
 */
using UnityEngine;


public class Scr01Shelf : MonoBehaviour
{
    public GameObject topdoor;
    public GameObject topopen;
    public GameObject btmdoor;
    public GameObject btmopen;
    bool istop;
    bool isbtm;

    public void Scr01ShelfInit()
    {
            istop = false;
            topdoor.SetActive (true);
		    topopen.SetActive (false);

            isbtm = false;
        // Bottom objects are null-checked here, so init also runs when only the top door is
        // assigned.
        if (btmdoor != null)
        {
            btmdoor.SetActive(true);
        }
        if (btmopen != null)
        {
            btmopen.SetActive(false);
        }
    }

    public void OnTopShelfDoor()
    {
        // The flag alone picks the branch, and each branch sets the door and open objects to
        // opposite states, so exactly one of the pair is active.
        if(istop == false)
        {
            AudioController.Play("shelf");
            istop = true;
            topdoor.SetActive(false);
            topopen.SetActive(true);
        }
        else
        {
            AudioController.Play("shelf");
            istop = false;
            topdoor.SetActive(true);
            topopen.SetActive(false);
        }
    }

    public void OnBtmShelfDoor()
    {
        if(isbtm == false)
        {
            AudioController.Play("shelf");
            isbtm = true;
            btmdoor.SetActive(false);
            btmopen.SetActive(true);
        }
        else
        {
            AudioController.Play("shelf");
            isbtm = false;
            btmdoor.SetActive(true);
            btmopen.SetActive(false);
        }
    }
}
