/*
 * Three independent drawers that each toggle open or shut on tap, showing or hiding their
 * open-state object and playing the drawer sound either way; LoftShelfInit closes all three
 * silently.
 */
using UnityEngine;

public class LoftShelf : MonoBehaviour
{
    public GameObject shelftopopen;
    public GameObject shelfleftopen;
    public GameObject shelfrightopen;
    bool istop;
    bool isleft;
    bool isright;

    /// <summary>
    /// Resets both the flags and the objects, so after init each flag agrees with its object's
    /// active state.
    /// </summary>
    public void LoftShelfInit()
    {
        istop = false;
        shelftopopen.SetActive(false);
        isleft = false;
        shelfleftopen.SetActive(false);
        isright = false;
        shelfrightopen.SetActive(false);
    }

    public void OnTopShelf()
    {
        // The flag, not the object's active state, picks the branch, so the two must stay in step.
        if(istop == false)
        {
            AudioController.Play("drawer");
            istop = true;
            shelftopopen.SetActive(true);
        }
        else
        {
            AudioController.Play("drawer");
            istop = false;
            shelftopopen.SetActive(false);
        }
    }

    public void OnLeftShelf()
    {
        if(isleft == false)
        {
            AudioController.Play("drawer");
            isleft = true;
            shelfleftopen.SetActive(true);
        }
        else
        {
            AudioController.Play("drawer");
            isleft = false;
            shelfleftopen.SetActive(false);
        }
    }
    public void OnRightShelf()
    {
        if(isright == false)
        {
            AudioController.Play("drawer");
            isright = true;
            shelfrightopen.SetActive(true);
        }
        else
        {
            AudioController.Play("drawer");
            isright = false;
            shelfrightopen.SetActive(false);
        }
    }
}
