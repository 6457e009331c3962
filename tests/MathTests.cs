/*
 * Checks the Calculator blocks of the Math library through BlockHost, each operand passed as text.
 */
using System;
using Xunit;

namespace Tests
{
    public class MathTests
    {
        /// <summary>
        /// The result stays boxed, and Assert.Equal on objects compares with Equals, so the
        /// expected value must have the same type: 7.0, not 7.
        /// </summary>
        static object C(BlockHost h, string m, string a, string b) => h.Call("Math", "Calculator", m, a, b)[0];

        [Fact]
        public void Arithmetic()
        {
            using (var h = new BlockHost())
            {
                Assert.Equal(5.5, C(h, "Add2", "2", "3.5"));
                Assert.Equal(-1.5, C(h, "Subtract", "2", "3.5"));
                Assert.Equal(7.0, C(h, "Multiply", "2", "3.5"));
                Assert.Equal(0.5, C(h, "Divide", "1", "2"));
                // Division by zero follows floating-point rules and gives infinity rather than
                // throwing.
                Assert.Equal(double.PositiveInfinity, C(h, "Divide", "1", "0"));
                // The _old variants take typed values only; text counts as 0.
                Assert.Equal(0.0, C(h, "Add2_old", "2", "3"));
            }
        }

        [Fact]
        public void Comparisons()
        {
            using (var h = new BlockHost())
            {
                Assert.Equal(true, C(h, "LessThanE", "2", "2"));
                // 2 and 2.0 are equal values, so LessThan is false.
                Assert.Equal(false, C(h, "LessThan", "2", "2.0"));
                Assert.Equal(true, C(h, "MoreThanE", "3", "3"));
                Assert.Equal(false, C(h, "MoreThan", "3", "4"));
                Assert.Equal(true, C(h, "LessE", "-1", "0"));
                // Equal compares the text, not the value.
                Assert.Equal(true, C(h, "Equal", "1", "1"));
                Assert.Equal(false, C(h, "Equal", "1", "01"));
            }
        }

        [Fact]
        public void OperandThatDoesNotParseThrows()
        {
            using (var h = new BlockHost())
                Assert.Throws<FormatException>(() => C(h, "Add2", "1", "true"));
        }
    }
}
