using UnityEngine;
using UnityEngine.UI;

public class LevelUIItem : MonoBehaviour
{
    public Image LevelImage;
    public Text LevelNameText;

    /// <summary>
    /// Only the name is set; LevelImage is left untouched.
    /// </summary>
    public void SetData(string levelName)
    {
        LevelNameText.text = levelName;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
