/*
 * Holds one scene-wide instance and an ordered list of the Image on each direct child. Awake
 * stores the static instance and Start fills the list, so callers should use Instance and
 * GetListImgByIndex only after both have run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PingpongGameImage : MonoBehaviour
{
    public Image Img1;
    public Image Img2;
    public Image Img3;
    public Image Img4;
    public Image Img5;
    public Image Img6;
    public Image Img7;
    public Image Img8;
    public Image Img9;
    public Image Img10;
    public Image Img11;
    public Image Img12;
    public Image Img13;
    public Image Img14;
    public Image Img15;
    public Image Img16;
    public Image Img17;
    public Image Img18;
    public Image Img19;
    public Image Img20;
    public Image Img21;
    public Image Img22;
    public Image Img23;
    public Image Img24;
    public Image Img25;
    public Image Img26;
    public Image Img27;
    public Image Img28;
    public Image Img29;
    public Image Img30;
    private List<Image> PingpongImgList = new List<Image>();
    static PingpongGameImage instance;

    public static PingpongGameImage Instance
    {
        get { return GetInstance(); }
    }

    static PingpongGameImage GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Direct children in hierarchy order; a child with no Image adds an entry with no usable
        // Image.
        foreach (Transform trans in transform)
        {
            PingpongImgList.Add(trans.GetComponent<Image>());
        }
    }

    public Image GetListImgByIndex(int index)
    {
        // Until Start has run the list is empty, and an index outside the list throws.
        return PingpongImgList[index];
    }
}
