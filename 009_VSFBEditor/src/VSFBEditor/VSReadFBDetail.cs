/*
 * Plain serializable records that VSReadFBListCls fills from XML: a group holds a list of
 * function-block entries, and a block detail holds its description, interface text and lists of
 * inputs and outputs, each with a name, description, type and initial value.
 */
using System;

namespace VSFBEditor
{
    [Serializable]
    public class FBListStruct
    {
        public string Name;
        public string DetailName;
        public string FullFBPath;

    }

    [Serializable]
    public class FBGroupStruct
    {
        public string Name;
        public string Desc;
        public bool Active;
        public System.Collections.Generic.List<FBListStruct> FbList;

    }

    [Serializable]
    public class FBDetailStruct
    {
        public string Name;
        public string Desc;
        public bool Active;

        public string Interface;

        public System.Collections.Generic.List<FBIOStruct> FbInputList;
        public System.Collections.Generic.List<FBIOStruct> FbOutputList;


    }

    [Serializable]
    public class FBIOStruct
    {
        public string Name;
        public string Desc;
        public string Type;
        public string Init;


    }
}
