using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Score 显示
/// </summary>
public class Score : MonoBehaviour {
    /// <summary>
    /// 显示文本的组件
    /// </summary>
    public Text TextScore;
    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    /// <summary>
    /// Shows the amount with a plus sign at the given world position, e.g. 25 becomes "+25".
    /// </summary>
    public void play(Vector3 position, int score) {
        TextScore.text = string.Format("+{0}", score);
        transform.position = position;
    }
}
