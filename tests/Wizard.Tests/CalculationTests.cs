/*
 * Tests the wizard's calculation helpers: RunCalculation resetting a calculate block's failure
 * byte, the edge rules of the min, max, log, angle, power and rounding helpers, the float wrappers
 * over the runtime's math, and the two exception kinds giving back their message.
 */
using Xunit;

public unsafe class CalculationTests
{
    [Fact]
    public void RunCalculationClearsTheFailureFlag()
    {
        // The byte at 48 is set first, so the test shows RunCalculation writing 0 there rather
        // than just finding it clear.
        calculate* calc = Module1.NewCalculate();
        *(byte*)((nint)calc + 48) = 1;
        Module1.RunCalculation(calc);
        Assert.Equal(0, *(byte*)((nint)calc + 48));
    }

    [Fact]
    public void MathRules()
    {
        Assert.Equal(1.0, Module1.Minimum(null, 1.0, 2.0));
        // A NaN in the first place gives the other value, for Minimum and for Maximum alike.
        Assert.Equal(2.0, Module1.Minimum(null, double.NaN, 2.0));
        Assert.Equal(3.0, Module1.Maximum(null, 3.0, 2.0));
        Assert.Equal(2.0, Module1.Maximum(null, double.NaN, 2.0));
        Assert.Equal(3.0, Module1.Log2(null, 8.0), 12);
        // -30 gives 330 and 370 gives 10, but 360 stays 360 instead of becoming 0.
        Assert.Equal(new uint[] { 330, 10, 360 }, new[] { Module1.NormalizeAngle(null, -30), Module1.NormalizeAngle(null, 370), Module1.NormalizeAngle(null, 360) });
        // A negative exponent gives the reciprocal, 2^-2 = 0.25, and a zero exponent gives 1.
        Assert.Equal(new[] { 243.0, 0.25, 1.0 }, new[] { Module1.PowerInt(3.0, 5), Module1.PowerBySquaring(2.0, -2), Module1.PowerBySquaring(7.5, 0) });
        // 2.5 gives 3 but -2.7 gives -2, which matches adding 0.5 and cutting toward zero: -2.7 +
        // 0.5 = -2.2, cut to -2.
        Assert.Equal((3, -2), (Module1.RoundToInt(null, 2.5f), Module1.RoundToInt(null, -2.7f)));
    }

    [Fact]
    public void FloatWrappersGoThroughTheRuntime()
    {
        // Each wrapper is checked at a point whose result is exact in float, so the exact
        // comparison holds.
        Assert.Equal(new[] { 0f, 1f, 0f, 2f, 2f, 1f, 0f, 8f }, new[] {
            Module1.ArcCosine(1f), Module1.Exponent(0f), Module1.NaturalLog(1f), Module1.SquareRoot(4f),
            Module1.AbsoluteValue(-2f), Module1.Cosine(0f), Module1.Sine(0f), Module1.PowerFloat(2f, 3f) });
        Assert.Equal(2.0, Module1.Absolute(-2.0));
    }

    [Fact]
    public void ExceptionTextIsTheMessage()
    {
        // Each 20-byte block is made into an exception with a message, and its text must read back
        // as the same string.
        var logic = (std.logic_error*)Module1.Allocate(20);
        var runtime = (std.runtime_error*)Module1.Allocate(20);
        Module1.InitLogicError(logic, "bad index");
        Module1.InitRuntimeError(runtime, "port closed");
        Assert.Equal("bad index", new string(Module1.GetLogicErrorText(logic)));
        Assert.Equal("port closed", new string(Module1.GetRuntimeErrorText(runtime)));
    }
}
