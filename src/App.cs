/*
 * Launch entry: creates the LanguageMgr singleton first, then fetches StartPanel from UIManager,
 * initializes it with null and shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class App : MonoBehaviour
{
    //每次启动游戏都要到这个类，初始化语言管理器，并且进入开始界面

    // Use this for initialization
    void Start () {
        MonoSingleton<LanguageMgr>.Instance();
        UIManager manager = Singleton<UIManager>.Instance;
        StartPanel startPanel = manager.GetUI<StartPanel>();
        startPanel.Init(null);
        startPanel.Appear();
    }
}
