/*
 * Keeps an effect object under the pointer, bursts emit particles on press and runs the drag
 * effect while the button is held.
 */
using UnityEngine;

public class TapEffect : MonoBehaviour
{
    [SerializeField] GameObject obj;
    [SerializeField] ParticleSystem tapEffect;
    [SerializeField] ParticleSystem drugEffect;
    [SerializeField] Camera _camera;
    [SerializeField] [MyRange(1, 200)] int emit;

    private void Start()
    {
        drugEffect.Stop();
    }

    void Update()
    {
        // Adding forward times 10 to the screen point gives z = 10 when the camera faces +z,
        // placing the object 10 units in front of it.
        Vector3 pos = _camera.ScreenToWorldPoint(Input.mousePosition + _camera.transform.forward * 10);
        obj.transform.position = pos;

        if (Input.GetMouseButtonDown(0))
        {
            tapEffect.Emit(emit);
            drugEffect.Play();
        }
        if (Input.GetMouseButtonUp(0))
        {
            drugEffect.Stop();
        }
    }
}
