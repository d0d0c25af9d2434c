using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace ExcelDesigner.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ExcelDesigner.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        ///   現在のスレッドの CurrentUICulture プロパティをすべてのリソース参照の
        ///   この厳密に型指定されたリソース クラスを使用して上書きします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 ControlList に類似している文字列を検索します。
        /// </summary>
        internal static string ControlList {
            get {
                return ResourceManager.GetString("ControlList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 INF_Parameter に類似している文字列を検索します。
        /// </summary>
        internal static string INF_Parameter {
            get {
                return ResourceManager.GetString("INF_Parameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 INF_Version に類似している文字列を検索します。
        /// </summary>
        internal static string INF_Version {
            get {
                return ResourceManager.GetString("INF_Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 INF_Week に類似している文字列を検索します。
        /// </summary>
        internal static string INF_Week {
            get {
                return ResourceManager.GetString("INF_Week", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_0001 に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_0001 {
            get {
                return ResourceManager.GetString("MSG_0001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_0002 に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_0002 {
            get {
                return ResourceManager.GetString("MSG_0002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_0003 に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_0003 {
            get {
                return ResourceManager.GetString("MSG_0003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_0004 に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_0004 {
            get {
                return ResourceManager.GetString("MSG_0004", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_0005 に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_0005 {
            get {
                return ResourceManager.GetString("MSG_0005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_0006 に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_0006 {
            get {
                return ResourceManager.GetString("MSG_0006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_0007 に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_0007 {
            get {
                return ResourceManager.GetString("MSG_0007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_0008 に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_0008 {
            get {
                return ResourceManager.GetString("MSG_0008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_0009 に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_0009 {
            get {
                return ResourceManager.GetString("MSG_0009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_0010 に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_0010 {
            get {
                return ResourceManager.GetString("MSG_0010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_Close に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_Close {
            get {
                return ResourceManager.GetString("MSG_Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_Confirm に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_Confirm {
            get {
                return ResourceManager.GetString("MSG_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_Information に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_Information {
            get {
                return ResourceManager.GetString("MSG_Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索されたローカライズされた文字列 MSG_Warning に類似している文字列を検索します。
        /// </summary>
        internal static string MSG_Warning {
            get {
                return ResourceManager.GetString("MSG_Warning", resourceCulture);
            }
        }
    }
}
