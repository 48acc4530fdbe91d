/*
 * Creates an Aspose.Slides presentation through reflection by loading its assembly and type by
 * name. A small wrapper then invokes the presentation's VbaProject property and Save method by
 * name.
 */
using System;
using System.IO;
using Aspose.Slides;
using Aspose.Slides.Export;
using Aspose.Slides.Vba;
using System.Reflection;

internal class CReflectionObjWrapper
{
    private object mObject;
    public CReflectionObjWrapper(string pstrDLLName, string pstrClassName, object[] pArgs)
    {
        mObject = null;
        Assembly _mod = Assembly.Load(pstrDLLName);
        if (_mod != null)
        {
            ConstructorInfo _Constructor;
            Type _class = _mod.GetType(pstrClassName);
            // The constructor is looked up by the runtime type of each argument, so every argument
            // must be non-null.
            int _i = pArgs.Length;
            Type[] _pTypes = new Type[_i];
            while (--_i >= 0)
            {
                _pTypes[_i] = pArgs[_i].GetType();
            }
            _Constructor = _class.GetConstructor(_pTypes);
            mObject = _Constructor.Invoke(pArgs);
        }
    }
    public object InvokeMethod(string pstrFuncName, object[] pArgs)
    {
        object _ret = null;
        // Returns null when no object was created, and GetProperty does the same.
        if (mObject != null)
        {
            _ret = mObject.GetType().InvokeMember(pstrFuncName, BindingFlags.InvokeMethod, null, mObject, pArgs);
        }
        return _ret;
    }
    public object GetProperty(string pstrPropertyName)
    {
        object _ret = null;
        if (mObject != null)
        {
            _ret = mObject.GetType().InvokeMember(pstrPropertyName, BindingFlags.GetProperty, null, mObject, null);
        }
        return _ret;
    }
}
public class CPresentation
{
    private CReflectionObjWrapper mReflectionObjWrapper;
    public CPresentation(Stream pStream)
    {
        // The stream is the only constructor argument, so the constructor is matched on the
        // stream's runtime type, such as the UnmanagedMemoryStream from CPptDocument.
        object[] Args = { pStream };
        this.mReflectionObjWrapper = new CReflectionObjWrapper("Aspose.Slides", "Aspose.Slides.Presentation", Args);
    }
    public IVbaProject VbaProject()
    {
        return (IVbaProject)this.mReflectionObjWrapper.GetProperty("VbaProject");
    }
    public void Save(Stream pOutputStream, SaveFormat pSaveFormat)
    {
        // The format is boxed as a SaveFormat value so that InvokeMember can bind to the Save
        // overload that takes a stream and a format.
        object[] Args = { pOutputStream, pSaveFormat };
        this.mReflectionObjWrapper.InvokeMethod("Save", Args);
    }
}
