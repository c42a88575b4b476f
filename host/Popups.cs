// The host's popup prefabs under Prefabs/Popup/: what Unity's prefab files would hold.
using UnityEngine;
using UnityEngine.UI;

public static class Popups
{
    public static void Register()
    {
        Engine.Template("Prefabs/Popup/ComfirmPopup", () =>
        {
            ComfirmPopup p = Make.Add<ComfirmPopup>("ComfirmPopup");
            p._message = Make.Text("Message", p.transform);
            return Make.Fill(p).gameObject;
        });
    }
}
