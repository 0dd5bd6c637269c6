/*
 * Base for CSV-driven settings in which each row sets one public field of the subclass T by
 * reflection, chosen by the row's name column and converted according to its type column.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace TalbeDex
{
    /// <summary>
    /// 自动变量类型控制的类, 读取CSV文件里子类对应的值并设置成对应的类型
    /// 以后只要在子类里加变量, 修改CSV, 即可控制, 不再用为一个变量再去写读取处理的内容
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class CSVAutoTypeVar<T> : CSVData where T : CSVAutoTypeVar<T>
    {
        private const string HEAD_NAME = "name";
        private const string HEAD_TYPE = "type";
        private const string HEAD_VALUE = "value";
        private const string TYPE_BOOL = "bool";
        private const string TYPE_INT = "int";
        private const string TYPE_FLOAT = "float";
        private const string TYPE_STRING = "string";

        public override void ParseData(long index, int fieldCount, string[] headers, string[] values)
        {
            string name = ReadString(HEAD_NAME, headers, values);
            string value = ReadString(HEAD_VALUE, headers, values);
            string type = ReadString(HEAD_TYPE, headers, values);
            // The self-referencing constraint lets the base look up fields declared on the
            // concrete subclass.
            var fieldObj = typeof(T);
            var fieldName = fieldObj.GetField(name);
            // Rows naming no public field of T are logged and skipped.
            if (fieldName == null)
            {
                Debug.LogError($"No valid var type found, name = {name}. Is it server only?");
                return;
            }
            object newValue = null;
            // Type names are compared lowercased, so Int and INT both match; a row of type int
            // with value 5 stores what StringToInt returns for it. An unlisted type leaves
            // newValue null, and that null is what gets assigned.
            switch (type.ToLower())
            {
                case TYPE_BOOL:
                    newValue = StringConverter.StringToBool(value);
                    break;
                case TYPE_INT:
                    newValue = StringConverter.StringToInt(value);
                    break;
                case TYPE_FLOAT:
                    newValue = StringConverter.StringToFloat(value);
                    break;
                case TYPE_STRING:
                    newValue = value;
                    break;
            }
            fieldName.SetValue(fieldObj, newValue);
        }
    }
}
