/*
 * Plain data holders for a logic entry: its group, name, static tag id, input names, and outputs
 * that each carry a list of link strings.
 */
using System.Collections.Generic;

namespace BelmeRex
{
    class LogicOutputStruct
    {
        public string name;
        public List<string> links;
    }

    class LogicStruct
    {
        public string FBGroup;
        public string FBName;
        public string StaticTagID;
        public List<string> InputLst;
        public List<LogicOutputStruct> OutputLst;
    }

}
