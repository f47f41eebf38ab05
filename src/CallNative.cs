/*
 * Bridges C# requests to Android Java plugins: the request name picks a Java class, that class's
 * static instance receives the current Unity activity as context, and the matching Java method
 * then runs on the activity's UI thread.
 */
using UnityEngine;
using UnityEngine.UI;

public class CallNative {
    AndroidJavaObject jo;
    AndroidJavaObject activityContext;

    public void Call(string pluginName, string param1 = null, string param2 = null, string param3 = null, string param4 = null, string param5 = null, string param6 = null, string param7 = null) {
        // The activity is looked up once and cached for later calls.
        if (activityContext == null) {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                activityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        string pluginRef = "";
        // Unlisted names return here before any Java class is loaded; alert and confirmation share
        // one class.
        switch (pluginName) {
            case "copy" : pluginRef = "com.plugin.clipboardPlugin.Clipboard";
                break;
            case "alert" : pluginRef = "com.plugin.dialogPlugin.Dialog";
                break;
            case "confirmation" : pluginRef = "com.plugin.dialogPlugin.Dialog";
                break;
            case "goToStore" : pluginRef = "com.plugin.goToPlayStorePlugin.GoToPlayStore";
                break;
            case "toast": pluginRef = "com.plugin.toastPlugin.Toaster";
                break;
            default : return;
        }

        using (AndroidJavaClass jc = new AndroidJavaClass(pluginRef)) {
            if (jc != null) {
                jo = jc.CallStatic<AndroidJavaObject>("instance");
                jo.Call("setContext", activityContext);

                // Android views such as dialogs and toasts must be created on the UI thread, so
                // the call is posted there.
                activityContext.Call("runOnUiThread", new AndroidJavaRunnable(() => {
                    // Each request passes only as many optional strings as its Java method takes;
                    // goToStore sends param1 alone.
                    switch (pluginName) {
                        case "copy" : jo.Call("pushToClipboard", param1, param2);
                            break;
                        case "alert" : jo.Call("alert", param1, param2, param3);
                            break;
                        case "confirmation" : jo.Call("confirmation", param1, param2, param3, param4, param5, param6, param7);
                            break;
                        case "goToStore": jo.Call("goToStore", param1);
                            break;
                        case "rateApp": jo.Call("showPopup", param1, param2, param3, param4, param5);
                            break;
                        case "toast" : jo.Call("showMessage", param1);
                            break;
                        default : return;
                    }
                }));
            }
        }
    }
}
