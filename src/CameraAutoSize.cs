using UnityEngine;

public class CameraAutoSize : MonoBehaviour {
    private Camera m_camera;
    public float designSize = 5.12f;//设计尺寸（根据宽度为4.8时而定的尺寸）
    

	// Use this for initialization
	void Start () {
        m_camera = GetComponent<Camera>();
        
        // Size scales with height/width, keeping visible width at 2 × designSize, or 10.24 units.
        // A 1080×1920 screen gives 9.10.
        float rate = (float)Screen.height / (float)Screen.width;
        float finalSize = designSize * rate;

        Debug.Log(string.Format("{0},{1}",Screen.width,Screen.height));
        Debug.Log("finalSize:" + finalSize);

        m_camera.orthographicSize = finalSize;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
