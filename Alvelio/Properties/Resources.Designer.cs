namespace Alvelio.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは ResGen または Visual Studio のようなツールを使用して StronglyTypedResourceBuilder
    // クラスから自動生成されました。
    // メンバーを追加または削除する場合は .ResX ファイルを編集して、/str オプションを指定して ResGen
    // を実行し直すか、または VS プロジェクトをビルドし直します。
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Alvelio.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   この厳密に型指定されたリソース クラスを使用して、すべての resource
        ///   検索に対し現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Bitmap closebox {
            get {
                object obj = ResourceManager.GetObject("closebox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   &quot;{0}&quot; 帳票の処理を実行しますか？
        /// </summary>
        internal static string ConfirmAction {
            get {
                return ResourceManager.GetString("ConfirmAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   確認
        /// </summary>
        internal static string ConfirmActionTitle {
            get {
                return ResourceManager.GetString("ConfirmActionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   語句選択の履歴を消去を実行しますか？
        /// </summary>
        internal static string ConfirmClearRecentWord {
            get {
                return ResourceManager.GetString("ConfirmClearRecentWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;{0}&quot; 参照オブジェクトの削除を実行しますか？
        /// </summary>
        internal static string ConfirmDeleteOutObject {
            get {
                return ResourceManager.GetString("ConfirmDeleteOutObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   左に項目を挿入
        /// </summary>
        internal static string ContextMenuAddColumns {
            get {
                return ResourceManager.GetString("ContextMenuAddColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   下に項目を挿入
        /// </summary>
        internal static string ContextMenuAddRows {
            get {
                return ResourceManager.GetString("ContextMenuAddRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///    セルを「{1}」にしました
        /// </summary>
        internal static string ContextMenuChagesCell {
            get {
                return ResourceManager.GetString("ContextMenuChagesCell", resourceCulture);
            }
        }
        
        /// <summary>
        ///    ｾﾙの横幅/縦幅を変更
        /// </summary>
        internal static string ContextMenuChangeCellSizes {
            get {
                return ResourceManager.GetString("ContextMenuChangeCellSizes", resourceCulture);
            }
        }
        
        /// <summary>
        ///    セルを{0}縦{1}横にしました
        /// </summary>
        internal static string ContextMenuChangesCells {
            get {
                return ResourceManager.GetString("ContextMenuChangesCells", resourceCulture);
            }
        }
        
        internal static string ContextMenuDeleteColumns {
            get {
                return ResourceManager.GetString("ContextMenuDeleteColumns", resourceCulture);
            }
        }
        
        internal static string ContextMenuDeleteRows {
            get {
                return ResourceManager.GetString("ContextMenuDeleteRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;{0}&quot; 列に列挿入 
        /// </summary>
        internal static string ContextMenuInsertColumns {
            get {
                return ResourceManager.GetString("ContextMenuInsertColumns", resourceCulture);
            }
        }

        /// <summary>
        ///   &quot;{0}&quot; 行に行挿入 
        /// </summary>
        internal static string ContextMenuInsertRows {
            get {
                return ResourceManager.GetString("ContextMenuInsertRows", resourceCulture);
            }
        }

        /// <summary>
        ///   &quot;{0}&quot; ヘッダー 設定変更 
        /// </summary>
        internal static string ContextUndoRedoChangeHeaderSetting {
            get {
                return ResourceManager.GetString("ContextUndoRedoChangeHeaderSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   まだ編集中の帳票やファイルがあります。
        /// 
        /// 終了(子画面を含む)しますか？
        /// </summary>
        internal static string DecideAppExit {
            get {
                return ResourceManager.GetString("DecideAppExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Icon document {
            get {
                object obj = ResourceManager.GetObject("document", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Bitmap down {
            get {
                object obj = ResourceManager.GetObject("down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   &quot;{0}&quot; 参照オブジェクトは重複した位置にシートを持っています
        /// </summary>
        internal static string DuplicateReferenceObject {
            get {
                return ResourceManager.GetString("DuplicateReferenceObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Bitmap erasersize0 {
            get {
                object obj = ResourceManager.GetObject("erasersize0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Bitmap erasersize1 {
            get {
                object obj = ResourceManager.GetObject("erasersize1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Bitmap erasersize2 {
            get {
                object obj = ResourceManager.GetObject("erasersize2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Bitmap erasersize3 {
            get {
                object obj = ResourceManager.GetObject("erasersize3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   オーバーロードのオブジェクトを参照先に設定することはできません
        /// </summary>
        internal static string ErrorOverloadObject {
            get {
                return ResourceManager.GetString("ErrorOverloadObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   表の保存にて異常がありました。
        /// </summary>
        internal static string FailureSaveTable {
            get {
                return ResourceManager.GetString("FailureSaveTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定されたファイルが見つかりません。
        /// </summary>
        internal static string FileNoFile {
            get {
                return ResourceManager.GetString("FileNoFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定されたファイルに表データが一つもありません。
        /// </summary>
        internal static string FileNoTableData {
            get {
                return ResourceManager.GetString("FileNoTableData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定されたファイルが見つからないか権限がありません。
        /// </summary>
        internal static string FileOpenError0 {
            get {
                return ResourceManager.GetString("FileOpenError0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   表ソフト(*.iti;IP3;ITX)|*.IP3;*.iti;*.itx|全てのファイル|*.*
        /// </summary>
        internal static string FilterItiFileOpen {
            get {
                return ResourceManager.GetString("FilterItiFileOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   表ソフト(*.IP3)|*.IP3|全てのファイル|*.*
        /// </summary>
        internal static string FilterTableFile {
            get {
                return ResourceManager.GetString("FilterTableFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   表ソフト(*.iti)|*.iti|表ソフト(*.IP3)|*.IP3
        /// </summary>
        internal static string FilterTableFileSave {
            get {
                return ResourceManager.GetString("FilterTableFileSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   表ソフト(*.tp4)|*.tp4
        /// </summary>
        internal static string FilterTP4Save {
            get {
                return ResourceManager.GetString("FilterTP4Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   表ソフトXML(*.ITX)|*.itx|全てのファイル|*.*
        /// </summary>
        internal static string FilterXML {
            get {
                return ResourceManager.GetString("FilterXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   式が設定されているセルが有りますが処理を進めますか?
        /// </summary>
        internal static string HasFormulaConfirm {
            get {
                return ResourceManager.GetString("HasFormulaConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   入力された背景画像名が正しくありません。
        /// </summary>
        internal static string InvalidBackImageName {
            get {
                return ResourceManager.GetString("InvalidBackImageName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   設定されたリンク先帳票ためのDPI値が不正です。
        /// </summary>
        internal static string InvalidDPIValue {
            get {
                return ResourceManager.GetString("InvalidDPIValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   項目フィールド範囲&apos;{0}&apos; の式が正しくありません。式を再定義してください。
        /// </summary>
        internal static string InvalidFieldRange {
            get {
                return ResourceManager.GetString("InvalidFieldRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   設定されたフォント名が不正です。
        /// </summary>
        internal static string InvalidFontName {
            get {
                return ResourceManager.GetString("InvalidFontName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォントサイズの設定が不正です。
        /// </summary>
        internal static string InvalidFontSize {
            get {
                return ResourceManager.GetString("InvalidFontSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォントサイズの指定範囲が正しくありません。
        /// </summary>
        internal static string InvalidFontSizeRange {
            get {
                return ResourceManager.GetString("InvalidFontSizeRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   式&apos;{0}&apos; が正しくありません。式を再定義してください。
        /// </summary>
        internal static string InvalidFormula {
            get {
                return ResourceManager.GetString("InvalidFormula", resourceCulture);
            }
        }
        
        /// <summary>
        ///   数値の形式が不正です。
        /// </summary>
        internal static string InvalidNumberValue {
            get {
                return ResourceManager.GetString("InvalidNumberValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   印刷部数の値が不正です。
        /// </summary>
        internal static string InvalidPrintCopies {
            get {
                return ResourceManager.GetString("InvalidPrintCopies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   構造体の範囲が間違っています。
        /// </summary>
        internal static string InvalidRectSetRange {
            get {
                return ResourceManager.GetString("InvalidRectSetRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   値の形式が正しくありません。 
        ///正しく入力した場合次回はこの警告が出ません。
        /// </summary>
        internal static string InvalidValue {
            get {
                return ResourceManager.GetString("InvalidValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Icon Alvelio {
            get {
                object obj = ResourceManager.GetObject("Alvelio", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string AlveLioRegKey {
            get {
                return ResourceManager.GetString("AlveLioRegKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AlveLioSKRecentFile
        /// </summary>
        internal static string AlveLioSKRecentFile {
            get {
                return ResourceManager.GetString("AlveLioSKRecentFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Bitmap Logo {
            get {
                object obj = ResourceManager.GetObject("Logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   表ソフト4
        /// </summary>
        internal static string MessageBoxTitle {
            get {
                return ResourceManager.GetString("MessageBoxTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///    セルを全て空白に変更しました
        /// </summary>
        internal static string MsgClearField {
            get {
                return ResourceManager.GetString("MsgClearField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「{0}」をファイルへのリンクから削除しました 。
        /// </summary>
        internal static string MsgDeleteTableLink {
            get {
                return ResourceManager.GetString("MsgDeleteTableLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   数式入力を解除して再表示しました。
        /// </summary>
        internal static string MsgEquInputSettle {
            get {
                return ResourceManager.GetString("MsgEquInputSettle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PDF Writer
        /// </summary>
        internal static string NameOfPDFWriter {
            get {
                return ResourceManager.GetString("NameOfPDFWriter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リンク先に表データが見つかりません。想定されているシート名は{0}です。
        /// </summary>
        internal static string NofityNoTableData {
            get {
                return ResourceManager.GetString("NofityNoTableData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PDFWriterが見つかりません。
        /// </summary>
        internal static string NoPDFWriter {
            get {
                return ResourceManager.GetString("NoPDFWriter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定したプリンタが見つかりません。
        /// </summary>
        internal static string NoPrinter {
            get {
                return ResourceManager.GetString("NoPrinter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &apos;{0}&apos; を保存しますか。
        /// </summary>
        internal static string NotifyFileSave {
            get {
                return ResourceManager.GetString("NotifyFileSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新されたフォーマットのファイル(*.IP3)を開こうとしています。処理を継続しますか?
        /// </summary>
        internal static string NotifyOldVersionFile {
            get {
                return ResourceManager.GetString("NotifyOldVersionFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (無題)
        /// </summary>
        internal static string NoTitle {
            get {
                return ResourceManager.GetString("NoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &quot;{0}&quot; 参照オブジェクトの設定がされていません。
        /// </summary>
        internal static string NullReferenceObject {
            get {
                return ResourceManager.GetString("NullReferenceObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   作業フォルダ
        /// </summary>
        internal static string PathWork {
            get {
                return ResourceManager.GetString("PathWork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   印刷を開始しますか？
        /// </summary>
        internal static string PrintConform {
            get {
                return ResourceManager.GetString("PrintConform", resourceCulture);
            }
        }

        /// <summary>
        ///   印刷時の拡大縮小率の値が不正です。
        /// </summary>
        internal static string PrintScaleInvalid {
            get {
                return ResourceManager.GetString("PrintScaleInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   設定されたリンク先帳票を開きますか?
        /// </summary>
        internal static string ReplaceString0 {
            get {
                return ResourceManager.GetString("ReplaceString0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   識別番号が重複しています
        /// </summary>
        internal static string SameFieldNo {
            get {
                return ResourceManager.GetString("SameFieldNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リンク先帳票ためのDPI値を変更しました
        /// </summary>
        internal static string SetDPIValue {
            get {
                return ResourceManager.GetString("SetDPIValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Icon sid {
            get {
                object obj = ResourceManager.GetObject("sid", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   リンク先帳票ファイルの背景DPI値:{0} 背景画像サイズ:{1}
        /// </summary>
        internal static string StatusBackDPI {
            get {
                return ResourceManager.GetString("StatusBackDPI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   xは{0}point,yは{1}point
        /// </summary>
        internal static string StatusBackSize {
            get {
                return ResourceManager.GetString("StatusBackSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CAP
        /// </summary>
        internal static string StatusCAP {
            get {
                return ResourceManager.GetString("StatusCAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KANA
        /// </summary>
        internal static string StatusKANA {
            get {
                return ResourceManager.GetString("StatusKANA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   通常
        /// </summary>
        internal static string StatusNormalSTR {
            get {
                return ResourceManager.GetString("StatusNormalSTR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NUM
        /// </summary>
        internal static string StatusNUM {
            get {
                return ResourceManager.GetString("StatusNUM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   SCRL
        /// </summary>
        internal static string StatusSCRL {
            get {
                return ResourceManager.GetString("StatusSCRL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   印刷用紙サイズ:左{0}mm、上{1}mm、右{2}mm、下{3}mm
        /// </summary>
        internal static string StatusTabeSize {
            get {
                return ResourceManager.GetString("StatusTabeSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Bitmap toolStripBackgroundFromFile_Image {
            get {
                object obj = ResourceManager.GetObject("toolStripBackgroundFromFile.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Bitmap toolStripBackgroundFromScanner_Image {
            get {
                object obj = ResourceManager.GetObject("toolStripBackgroundFromScanner.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Bitmap toolStripFileOpen_Image {
            get {
                object obj = ResourceManager.GetObject("toolStripFileOpen.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Bitmap toolStripPropClose {
            get {
                object obj = ResourceManager.GetObject("toolStripPropClose", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///    とよく似たローカライズされたリソース検索を調べます。
        /// </summary>
        internal static System.Drawing.Bitmap Up {
            get {
                object obj = ResourceManager.GetObject("Up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
