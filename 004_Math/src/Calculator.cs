/*
 * Provides static arithmetic and comparison operations that share one calling shape: the caller
 * fills a list whose first three entries are turned into strings and whose entries at positions 3
 * and 4 are the two operands, and gets one double or bool appended to a second list. The methods
 * are independent: the class has no fields, and no method calls another. The methods ending in
 * _old convert operands by switching on the runtime type name and unboxing. The others turn each
 * operand into text and read it back with double.Parse. Arithmetic appends a double and
 * comparisons append a bool, so a caller reading the output must know which method ran.
 */
using System;
using System.Collections.Generic;

namespace Math
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets instances of this class be used by reference across
    /// application domain boundaries; every operation here is static, so none needs an instance.
    /// </summary>
    public class Calculator : MarshalByRefObject
    {
        /// <summary>
        /// Adds the operands at positions 3 and 4 after converting each to double by its exact
        /// runtime type, and appends the sum to Objo. Obji must hold at least five non-null
        /// entries, or indexing or ToString throws before anything is appended. Example: a boxed
        /// Int32 3 and a boxed Single 2.5 give 5.5.
        /// </summary>
        public static void Add2_old(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName;
            string AtAdrCnt;
            string AtStateName;
            // Entries 0 to 2 are only converted to text and not used afterwards, but a null there
            // still throws NullReferenceException.
            AtTagName = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            double dCount = 0.0;
            double dCount2 = 0.0;
            Type cType1;
            Type cType2;
            // GetType gives the boxed value's actual type, which the switches below need because
            // unboxing only succeeds with the exact type; casting a boxed Int16 straight to double
            // would throw InvalidCastException.
            cType1 = Obji[3].GetType();
            cType2 = Obji[4].GetType();

            // Types not listed here, such as Byte, Decimal, String or Boolean, reach the default
            // branch and leave dCount at 0.0, so a boxed Decimal 7 adds as zero.
            switch (cType1.Name)
            {
                case "UInt16":
                    dCount = ((UInt16)Obji[3]);
                    break;
                case "Int16":
                    dCount = ((Int16)Obji[3]);
                    break;
                case "UInt32":
                    dCount = ((UInt32)Obji[3]);
                    break;
                case "Int32":
                    dCount = ((Int32)Obji[3]);
                    break;
                case "UInt64":
                    // UInt64 and Int64 values above 2^53 may not fit exactly in a double, so the
                    // nearest representable double is used.
                    dCount = ((UInt64)Obji[3]);
                    break;
                case "Int64":
                    dCount = ((Int64)Obji[3]);
                    break;
                case "Double":
                    dCount = ((Double)Obji[3]);
                    break;
                case "Single":
                    dCount = ((Single)Obji[3]);
                    break;

                default:
                    break;
            }

            // The second operand goes through the same type switch, and its default branch
            // likewise leaves 0.0.
            switch (cType2.Name)
            {
                case "UInt16":
                    dCount2 = ((UInt16)Obji[4]);
                    break;
                case "Int16":
                    dCount2 = ((Int16)Obji[4]);
                    break;
                case "UInt32":
                    dCount2 = ((UInt32)Obji[4]);
                    break;
                case "Int32":
                    dCount2 = ((Int32)Obji[4]);
                    break;
                case "UInt64":
                    dCount2 = ((UInt64)Obji[4]);
                    break;
                case "Int64":
                    dCount2 = ((Int64)Obji[4]);
                    break;
                case "Double":
                    dCount2 = ((Double)Obji[4]);
                    break;
                case "Single":
                    dCount2 = ((Single)Obji[4]);
                    break;

                default:
                    break;
            }
            double aResult;
            aResult = dCount + dCount2;
            // The result is appended rather than assigned, so whatever Objo already held stays in
            // front of it and the new value is its last element.
            Objo.Add(aResult);
        }
        /// <summary>
        /// Parses the text form of each operand as a double and appends their sum. Anything whose
        /// ToString yields numeric text is accepted, so a boxed Int32 3, a Double 2.5 and the
        /// string "4" all work; 3 plus "4" gives 7.0.
        /// </summary>
        public static void Add2(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName_Input;
            string AtAdrCnt;
            string AtStateName;
            AtTagName_Input = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            // double.Parse uses the current culture, as does ToString on a number, so a boxed
            // double survives the round trip; text that is not a number, such as "True" from a
            // bool, throws FormatException and nothing is appended.
            double dCount = double.Parse(Obji[3].ToString());
            double dCount2 = double.Parse(Obji[4].ToString());
            double aResult;
            aResult = dCount + dCount2;
            Objo.Add(aResult);
        }//Add2
        /// <summary>
        /// Subtracts operand 4 from operand 3 using the same parsing as Add2; for example 10 and
        /// "4" give 6.0.
        /// </summary>
        public static void Subtract(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName_Input;
            string AtAdrCnt;
            string AtStateName;
            AtTagName_Input = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            double dCount = double.Parse(Obji[3].ToString());
            double dCount2 = double.Parse(Obji[4].ToString());
            double aResult;
            aResult = dCount - dCount2;
            Objo.Add(aResult);
        }//Subtract
        /// <summary>
        /// Multiplies the two parsed operands, so 2.5 and 4 give 10.0; a null or non-numeric
        /// operand throws before Objo changes.
        /// </summary>
        public static void Multiply(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName_Input;
            string AtAdrCnt;
            string AtStateName;
            AtTagName_Input = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            double dCount = double.Parse(Obji[3].ToString());
            double dCount2 = double.Parse(Obji[4].ToString());
            double aResult;
            aResult = dCount * dCount2;
            Objo.Add(aResult);
        }//Multiply
        /// <summary>
        /// Divides operand 3 by operand 4 after parsing both as double, with the same five-entry
        /// requirement on Obji as the other methods.
        /// </summary>
        public static void Divide(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName_Input;
            string AtAdrCnt;
            string AtStateName;
            AtTagName_Input = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            double dCount = double.Parse(Obji[3].ToString());
            double dCount2 = double.Parse(Obji[4].ToString());
            if (dCount2 == 0.0)
            {
                dCount2 = 0;
            }
            double aResult;
            // Double division does not throw on a zero divisor: 5 over 0 gives positive infinity,
            // -5 over 0 negative infinity and 0 over 0 NaN, and that value is what gets appended.
            aResult = dCount / dCount2;
            Objo.Add(aResult);
        }//Divide

        /// <summary>
        /// Type-switch form of subtraction: converts operands as Add2_old does and appends operand
        /// 3 minus operand 4, so a boxed UInt16 10 and Int32 4 give 6.0, while an unlisted type
        /// counts as 0.
        /// </summary>
        public static void Subtract_old(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName;
            string AtAdrCnt;
            string AtStateName;
            AtTagName = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            double dCount = 0.0;
            double dCount2 = 0.0;
            Type cType1;
            Type cType2;
            cType1 = Obji[3].GetType();
            cType2 = Obji[4].GetType();

            switch (cType1.Name)
            {
                case "UInt16":
                    dCount = ((UInt16)Obji[3]);
                    break;
                case "Int16":
                    dCount = ((Int16)Obji[3]);
                    break;
                case "UInt32":
                    dCount = ((UInt32)Obji[3]);
                    break;
                case "Int32":
                    dCount = ((Int32)Obji[3]);
                    break;
                case "UInt64":
                    dCount = ((UInt64)Obji[3]);
                    break;
                case "Int64":
                    dCount = ((Int64)Obji[3]);
                    break;
                case "Double":
                    dCount = ((Double)Obji[3]);
                    break;
                case "Single":
                    dCount = ((Single)Obji[3]);
                    break;

                default:
                    break;
            }

            switch (cType2.Name)
            {
                case "UInt16":
                    dCount2 = ((UInt16)Obji[4]);
                    break;
                case "Int16":
                    dCount2 = ((Int16)Obji[4]);
                    break;
                case "UInt32":
                    dCount2 = ((UInt32)Obji[4]);
                    break;
                case "Int32":
                    dCount2 = ((Int32)Obji[4]);
                    break;
                case "UInt64":
                    dCount2 = ((UInt64)Obji[4]);
                    break;
                case "Int64":
                    dCount2 = ((Int64)Obji[4]);
                    break;
                case "Double":
                    dCount2 = ((Double)Obji[4]);
                    break;
                case "Single":
                    dCount2 = ((Single)Obji[4]);
                    break;

                default:
                    break;
            }
            double aResult;
            aResult = dCount - dCount2;
            Objo.Add(aResult);
        }
        /// <summary>
        /// Type-switch form of multiplication; an unlisted operand type leaves its value at 0.0, so
        /// such an operand makes the product 0, as with a boxed Decimal 5 times Int32 3.
        /// </summary>
        public static void Multiply_old(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName;
            string AtAdrCnt;
            string AtStateName;
            AtTagName = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            double dCount = 0.0;
            double dCount2 = 0.0;
            Type cType1;
            Type cType2;
            cType1 = Obji[3].GetType();
            cType2 = Obji[4].GetType();

            switch (cType1.Name)
            {
                case "UInt16":
                    dCount = ((UInt16)Obji[3]);
                    break;
                case "Int16":
                    dCount = ((Int16)Obji[3]);
                    break;
                case "UInt32":
                    dCount = ((UInt32)Obji[3]);
                    break;
                case "Int32":
                    dCount = ((Int32)Obji[3]);
                    break;
                case "UInt64":
                    dCount = ((UInt64)Obji[3]);
                    break;
                case "Int64":
                    dCount = ((Int64)Obji[3]);
                    break;
                case "Double":
                    dCount = ((Double)Obji[3]);
                    break;
                case "Single":
                    dCount = ((Single)Obji[3]);
                    break;

                default:
                    break;
            }

            switch (cType2.Name)
            {
                case "UInt16":
                    dCount2 = ((UInt16)Obji[4]);
                    break;
                case "Int16":
                    dCount2 = ((Int16)Obji[4]);
                    break;
                case "UInt32":
                    dCount2 = ((UInt32)Obji[4]);
                    break;
                case "Int32":
                    dCount2 = ((Int32)Obji[4]);
                    break;
                case "UInt64":
                    dCount2 = ((UInt64)Obji[4]);
                    break;
                case "Int64":
                    dCount2 = ((Int64)Obji[4]);
                    break;
                case "Double":
                    dCount2 = ((Double)Obji[4]);
                    break;
                case "Single":
                    dCount2 = ((Single)Obji[4]);
                    break;

                default:
                    break;
            }
            double aResult;
            aResult = dCount * dCount2;
            Objo.Add(aResult);
        }
        /// <summary>
        /// Type-switch form of division, in which the divisor starts at 1.0 instead of 0.0 and a
        /// zero divisor is replaced.
        /// </summary>
        public static void Divide_old(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName;
            string AtAdrCnt;
            string AtStateName;
            AtTagName = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            double dCount = 0.0;
            // Starting the divisor at 1.0 means an unlisted divisor type leaves the dividend
            // unchanged: a boxed Int32 9 divided by a string gives 9.0.
            double dCount2 = 1.0;
            Type cType1;
            Type cType2;
            cType1 = Obji[3].GetType();
            cType2 = Obji[4].GetType();

            switch (cType1.Name)
            {
                case "UInt16":
                    dCount = ((UInt16)Obji[3]);
                    break;
                case "Int16":
                    dCount = ((Int16)Obji[3]);
                    break;
                case "UInt32":
                    dCount = ((UInt32)Obji[3]);
                    break;
                case "Int32":
                    dCount = ((Int32)Obji[3]);
                    break;
                case "UInt64":
                    dCount = ((UInt64)Obji[3]);
                    break;
                case "Int64":
                    dCount = ((Int64)Obji[3]);
                    break;
                case "Double":
                    dCount = ((Double)Obji[3]);
                    break;
                case "Single":
                    dCount = ((Single)Obji[3]);
                    break;

                default:
                    break;
            }

            switch (cType2.Name)
            {
                case "UInt16":
                    dCount2 = ((UInt16)Obji[4]);
                    break;
                case "Int16":
                    dCount2 = ((Int16)Obji[4]);
                    break;
                case "UInt32":
                    dCount2 = ((UInt32)Obji[4]);
                    break;
                case "Int32":
                    dCount2 = ((Int32)Obji[4]);
                    break;
                case "UInt64":
                    dCount2 = ((UInt64)Obji[4]);
                    break;
                case "Int64":
                    dCount2 = ((Int64)Obji[4]);
                    break;
                case "Double":
                    dCount2 = ((Double)Obji[4]);
                    break;
                case "Single":
                    dCount2 = ((Single)Obji[4]);
                    break;

                default:
                    break;
            }
            // A zero divisor is replaced by 1, so 6 divided by 0 appends 6.0 rather than infinity;
            // -0.0 also compares equal to 0.0 and is replaced the same way.
            if (dCount2 == 0.0)
            {
                dCount2 = 1;
            }
            double aResult;
            aResult = dCount / dCount2;
            Objo.Add(aResult);
        }

        /// <summary>
        /// Converts both operands to double by runtime type, with Boolean added to the supported
        /// types, and appends true when the two doubles are equal.
        /// </summary>
        public static void Equal_Old(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName_Input;
            string AtAdrCnt;
            string AtStateName;
            AtTagName_Input = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            double dCount = 0.0;
            double dCount2 = 0.0;
            Type cType1;
            Type cType2;
            cType1 = Obji[3].GetType();
            cType2 = Obji[4].GetType();

            switch (cType1.Name)
            {
                case "Boolean":
                    // true maps to 1.0 and false to 0.0, so true compared with a boxed Int32 1
                    // gives true, and false compared with Double 0.0 gives true.
                    dCount = 0.0; if (((bool)Obji[3]) == true) { dCount = 1.0; }
                    break;
                case "UInt16":
                    dCount = ((UInt16)Obji[3]);
                    break;
                case "Int16":
                    dCount = ((Int16)Obji[3]);
                    break;
                case "UInt32":
                    dCount = ((UInt32)Obji[3]);
                    break;
                case "Int32":
                    dCount = ((Int32)Obji[3]);
                    break;
                case "UInt64":
                    dCount = ((UInt64)Obji[3]);
                    break;
                case "Int64":
                    dCount = ((Int64)Obji[3]);
                    break;
                case "Double":
                    dCount = ((Double)Obji[3]);
                    break;
                case "Single":
                    dCount = ((Single)Obji[3]);
                    break;
                // An unlisted type leaves the value at 0.0, so two operands of unlisted types,
                // such as the strings "a" and "b", compare as equal, and so does a string against
                // a numeric 0.
                default:
                    break;
            }

            switch (cType2.Name)
            {
                case "Boolean":
                    dCount2 = 0.0; if (((bool)Obji[4]) == true) { dCount2 = 1.0; }
                    break;
                case "UInt16":
                    dCount2 = ((UInt16)Obji[4]);
                    break;
                case "Int16":
                    dCount2 = ((Int16)Obji[4]);
                    break;
                case "UInt32":
                    dCount2 = ((UInt32)Obji[4]);
                    break;
                case "Int32":
                    dCount2 = ((Int32)Obji[4]);
                    break;
                case "UInt64":
                    dCount2 = ((UInt64)Obji[4]);
                    break;
                case "Int64":
                    dCount2 = ((Int64)Obji[4]);
                    break;
                case "Double":
                    dCount2 = ((Double)Obji[4]);
                    break;
                case "Single":
                    dCount2 = ((Single)Obji[4]);
                    break;

                default:
                    break;
            }
            bool aResult = false;
            // The test is exact: Single 0.1 widens to a double slightly different from Double 0.1,
            // so those two compare as not equal.
            if (dCount == dCount2)
            {
                aResult = true;
            }

            Objo.Add(aResult);
        }

        /// <summary>
        /// Compares the operands by their ToString text using ordinal string equality, not by
        /// numeric value.
        /// </summary>
        public static void Equal(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName_Input;
            string AtAdrCnt;
            string AtStateName;
            AtTagName_Input = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            bool bResult = false;
            // Different types with the same text match: Int32 1 and Double 1.0 both give "1" and
            // compare equal, while 1 and the string "1.00" do not, and bool true gives "True",
            // which never equals "1".
            if (Obji[3].ToString() == Obji[4].ToString())
            {
                bResult = true;
            }

            // Unlike the arithmetic methods, this appends a bool, so the caller must not read the
            // last element as a double.
            Objo.Add(bResult);
        }//Equal
        /// <summary>
        /// Parses both operands as double and appends true when operand 3 is less than or equal to
        /// operand 4; 2 and "2.0" give true.
        /// </summary>
        public static void LessThanE(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName_Input;
            string AtAdrCnt;
            string AtStateName;
            AtTagName_Input = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            double dValue1 = double.Parse(Obji[3].ToString());
            double dValue2 = double.Parse(Obji[4].ToString());
            bool bResult = false;
            // Any comparison involving NaN is false, so if either text parses to NaN the appended
            // result is false.
            if (dValue1 <= dValue2)
            {
                bResult = true;
            }
            else
            {
                bResult = false;
            }

            Objo.Add(bResult);
        }//LessThanE
        /// <summary>
        /// Strict form of LessThanE: equal values such as 3 and 3.0 give false, while 2 and 3 give
        /// true.
        /// </summary>
        public static void LessThan(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName_Input;
            string AtAdrCnt;
            string AtStateName;
            AtTagName_Input = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            double dValue1 = double.Parse(Obji[3].ToString());
            double dValue2 = double.Parse(Obji[4].ToString());
            bool bResult = false;
            // As with the other comparisons, a NaN operand makes this test false.
            if (dValue1 < dValue2)
            {
                bResult = true;
            }
            else
            {
                bResult = false;
            }

            Objo.Add(bResult);
        }//LessThan
        /// <summary>
        /// Appends true when operand 3 is greater than or equal to operand 4 after parsing; 5 and 5
        /// give true, 4 and 5 give false.
        /// </summary>
        public static void MoreThanE(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName_Input;
            string AtAdrCnt;
            string AtStateName;
            AtTagName_Input = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            double dValue1 = double.Parse(Obji[3].ToString());
            double dValue2 = double.Parse(Obji[4].ToString());
            bool bResult = false;
            if (dValue1 >= dValue2)
            {
                bResult = true;
            }
            else
            {
                bResult = false;
            }

            Objo.Add(bResult);
        }//MoreThanE
        /// <summary>
        /// Strict greater-than on the parsed operands, so 5 and 5 give false while 5 and 4.9 give
        /// true.
        /// </summary>
        public static void MoreThan(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName_Input;
            string AtAdrCnt;
            string AtStateName;
            AtTagName_Input = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            double dValue1 = double.Parse(Obji[3].ToString());
            double dValue2 = double.Parse(Obji[4].ToString());
            bool bResult = false;
            if (dValue1 > dValue2)
            {
                bResult = true;
            }
            else
            {
                bResult = false;
            }

            Objo.Add(bResult);
        }//MoreThan

        /// <summary>
        /// Performs the same less-than-or-equal test as LessThanE, with the same parsing, the same
        /// five-entry requirement on Obji and the same bool appended to Objo.
        /// </summary>
        public static void LessE(List<object> Obji, ref List<object> Objo)
        {
            string AtTagName_Input;
            string AtAdrCnt;
            string AtStateName;
            AtTagName_Input = Obji[0].ToString();
            AtAdrCnt = Obji[1].ToString();
            AtStateName = Obji[2].ToString();
            double dValue1 = double.Parse(Obji[3].ToString());
            double dValue2 = double.Parse(Obji[4].ToString());
            bool bResult = false;
            if (dValue1 <= dValue2)
            {
                bResult = true;
            }
            else
            {
                bResult = false;
            }

            Objo.Add(bResult);
        }//LessE
    }

}
