using UnityEngine;

public class LookAtMouse : MonoBehaviour
{
    public Camera cam;    
    public float camDis, AngleRad, angle, local_x, local_y;


    // Start is called before the first frame update
    void Start()
    {
        local_x = transform.localScale.x;
        local_y = transform.localScale.y;
    }

    // Update is called once per frame
    void Update()
    {
        // The vertical gap to the camera is passed as the depth for ScreenToWorldPoint.
        camDis = cam.transform.position.y - transform.position.y;
        Vector3 mousePos = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camDis));

        // Atan2 gives radians in −π to π, which are converted to degrees for the z rotation that
        // faces the cursor.
        AngleRad = Mathf.Atan2(mousePos.y - transform.position.y, mousePos.x - transform.position.x);
        angle = (180 / Mathf.PI) * AngleRad;
        transform.rotation = Quaternion.Euler(0, 0, angle);
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition); // позиция мыши в курсоре
    }
}
