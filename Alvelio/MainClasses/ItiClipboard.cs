/*
 * Keeps three kinds of data on the Windows clipboard side by side: a list of ItiDrawObject shapes,
 * an ItiRect format, and plain text. Each SetData overload reads what the clipboard holds, builds
 * a new DataObject, copies over the kinds it is not replacing, adds the new one and places the
 * result on the clipboard. Setting one kind therefore keeps the other two. The Contains and Get
 * methods read the same typed formats, and the getters return null when their type is absent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Alvelio.Objects;

namespace Alvelio.MainClasses {
  //剪切板类
  public static class ItiClipboard {
    #region internal function 清空剪切板
    internal static void ClearClipboard() {
      //清空剪贴板
      DataObject dataObj = (DataObject)Clipboard.GetDataObject() ?? new DataObject();
      // The clipboard is emptied only when it holds one of the two custom types, so text copied
      // from elsewhere survives.
      if (dataObj.GetDataPresent(typeof(ItiRect)) || dataObj.GetDataPresent(typeof(List<ItiDrawObject>))) {
        Clipboard.Clear();
      }
    }
    #endregion

    #region internal function 设置剪切板中的图形的数据
    internal static void SetData(List<ItiDrawObject> list) {
      // When the clipboard holds no data object, an empty DataObject is used, so every presence
      // check below finds nothing and only the new data is set.
      DataObject dataObj = (DataObject)Clipboard.GetDataObject() ?? new DataObject();
      DataObject objTmp = new DataObject();
      // Existing text is carried into the new object; without this, copying shapes would wipe out
      // text the user copied earlier.
      if (dataObj.ContainsText(TextDataFormat.UnicodeText) || dataObj.ContainsText(TextDataFormat.Text)) {
        String strOld = dataObj.GetText();
        objTmp.SetText(strOld);
      }

      //workaround for AccessViolationException
      List<ItiDrawObject> listTmp = new List<ItiDrawObject>();
      // The clipboard gets a new list holding the same object references, not the caller's list
      // instance itself.
      listTmp.AddRange(list);
      objTmp.SetData(listTmp);

      if (dataObj.GetDataPresent(typeof(ItiRect))) {
        ItiRect itiRect = dataObj.GetData(typeof(ItiRect)) as ItiRect;
        objTmp.SetData(itiRect);
      }
      try {
        // The second argument keeps the data on the clipboard after the application exits. If the
        // clipboard cannot be set, the message is logged and the clipboard keeps its previous
        // content.
        Clipboard.SetDataObject(objTmp, true);
      } catch (Exception ex) {
        ItiApp.WriteBJYLogFile(ex.Message);
      }
    }
    #endregion

    #region internal function 设置剪切板中的格式的数据
    /// <summary>
    /// Replaces only the format entry; the shape list and text already present are copied across
    /// unchanged.
    /// </summary>
    internal static void SetData(ItiRect itiRect) {

      DataObject dataObj = (DataObject)Clipboard.GetDataObject() ?? new DataObject();
      DataObject objTmp = new DataObject();
      if (dataObj.ContainsText(TextDataFormat.UnicodeText) || dataObj.ContainsText(TextDataFormat.Text)) {
        String strOld = dataObj.GetText();
        objTmp.SetText(strOld);
      }

      if (dataObj.GetDataPresent(typeof(List<ItiDrawObject>))) {
        List<ItiDrawObject> list = dataObj.GetData(typeof(List<ItiDrawObject>)) as List<ItiDrawObject>;
        //workaround for AccessViolationException
        List<ItiDrawObject> listTmp = new List<ItiDrawObject>();
        listTmp.AddRange(list);
        objTmp.SetData(listTmp);
      }

      objTmp.SetData(itiRect);
      try {
        Clipboard.SetDataObject(objTmp, true);
      } catch (Exception ex) {
        ItiApp.WriteBJYLogFile(ex.Message);
      }
    }
    #endregion

    #region internal function 设置剪切板中的文本数据
    /// <summary>
    /// The new text replaces any earlier text, while shapes and format already on the clipboard are
    /// kept.
    /// </summary>
    internal static void SetData(String strClipTxt) {
      DataObject dataObj = (DataObject)Clipboard.GetDataObject() ?? new DataObject();
      DataObject objTmp = new DataObject();
      objTmp.SetText(strClipTxt);
      if (dataObj.GetDataPresent(typeof(List<ItiDrawObject>))) {
        List<ItiDrawObject> list = dataObj.GetData(typeof(List<ItiDrawObject>)) as List<ItiDrawObject>;
        //workaround for AccessViolationException
        List<ItiDrawObject> listTmp = new List<ItiDrawObject>();
        listTmp.AddRange(list);
        objTmp.SetData(listTmp);
      }
      if (dataObj.GetDataPresent(typeof(ItiRect))) {
        ItiRect itiRect = dataObj.GetData(typeof(ItiRect)) as ItiRect;
        objTmp.SetData(itiRect);
      }
      try {
        Clipboard.SetDataObject(objTmp, true);
      } catch (Exception ex) {
        ItiApp.WriteBJYLogFile(ex.Message);
      }
    }
    #endregion

    #region internal function 判断剪切板中是否包含自己定义的数据类型
    internal static bool ContainsObjects() {
      DataObject dataObj = (DataObject)Clipboard.GetDataObject() ?? new DataObject();
      return dataObj.GetDataPresent(typeof(List<ItiDrawObject>));
    }

    internal static bool ContainsFormat() {
      DataObject dataObj = (DataObject)Clipboard.GetDataObject() ?? new DataObject();
      return dataObj.GetDataPresent(typeof(ItiRect));
    }
    #endregion

    #region internal function 获取剪切板中图形和格式的数据
    /// <summary>
    /// Callers must handle a null result, returned when no shape list is on the clipboard.
    /// </summary>
    internal static List<ItiDrawObject> GetObjects() {
      DataObject dataObj = (DataObject)Clipboard.GetDataObject() ?? new DataObject();
      if (dataObj.GetDataPresent(typeof(List<ItiDrawObject>))) {
        return dataObj.GetData(typeof(List<ItiDrawObject>)) as List<ItiDrawObject>;
      }
      return null;
    }

    internal static ItiRect GetFormat() {
      DataObject dataObj = (DataObject)Clipboard.GetDataObject() ?? new DataObject();
      if (dataObj.GetDataPresent(typeof(ItiRect))) {
        return dataObj.GetData(typeof(ItiRect)) as ItiRect;
      }
      return null;
    }
    #endregion
  }
}
