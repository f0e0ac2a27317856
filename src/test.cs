using UnityEngine;

public class test : MonoBehaviour
{
    public Transform cube;
    public Transform camera1;
    public int speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float vertical = Input.GetAxis("Vertical") * speed * Time.deltaTime;
        cube.Translate(Vector3.forward *vertical);
        
    }
    void LateUpdate()
    {
        Vector3 cubeZ = new Vector3(camera1.position.x, camera1.position.y, cube.position.z - 7);
        // Only z follows the cube, staying 7 behind; lerping by deltaTime gives smooth, lagging
        // catch-up.
        camera1.position = Vector3.Lerp(camera1.position, cubeZ, Time.deltaTime);
    }
}
