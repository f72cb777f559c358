using System;
using GameHttps;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Nickname entry: the name typed in "InputField" is sent to the rank server on "OkBtn"; once accepted it becomes
/// GameGlobal.nickName, the preview row is renamed and the callback given to Initial runs.
/// </summary>
public class UpNameData : MonoBehaviour
{
    private InputField nameInput;
    private Button okBtn;
    private Action onDone;

    private void Awake()
    {
        nameInput = transform.Find("InputField").GetComponent<InputField>();
        okBtn = transform.Find("OkBtn").GetComponent<Button>();
        okBtn.onClick.AddListener(OnOk);
    }

    public void Initial(Action onDone)
    {
        this.onDone = onDone;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        nameInput.text = GameGlobal.nickName;
    }

    private void OnOk()
    {
        okBtn.interactable = false;
        NickNameData data = new NickNameData();
        data.token = GameGlobal.token;
        data.message.Add("nickName", nameInput.text.Trim());
        Https.Instance.HttpsPost(data, UpNameBack);
    }

    private void UpNameBack(string obj)
    {
        okBtn.interactable = true;
        var a = Https.ReadReply<NickNameData>(obj);
        if (a == null)
            return;

        GameGlobal.nickName = Convert.ToString(a.message["nickName"]);
        GameGlobal.isUpName = true;
        gameObject.SetActive(false);
        if (onDone != null)
            onDone();
        // ListFrame.UpName needs the preview to have had a successful reply.
        var listFrame = FindObjectOfType<ListFrame>();
        if (listFrame)
            listFrame.UpName(GameGlobal.nickName);
    }
}
