using Xunit;

// Coins, HP, attack and damage are all BigDoubleGALBETIA: its arithmetic, order and text.
public class BigDoubleTests
{
	[Fact]
	public void KeepsSixteenDigitsAndCountsTheRest()
	{
		var b = new BigDoubleGALBETIA(1.5e20);
		// 1.5e20 has 21 digits: 16 are kept and the remaining 5 are counted as zeros.
		Assert.Equal(21, b.sumKETA);
		Assert.Equal(5, b.zeroKETA);
		Assert.Equal(1.5e20, b.getDouble(), 1e6);
		Assert.Equal("150000000000000000000", b.gettraceR());
	}

	[Fact]
	public void AddsAndSubtractsAcrossMagnitudes()
	{
		var coins = new BigDoubleGALBETIA(1e18);
		coins.plu(2.5e18);
		Assert.Equal(3.5e18, coins.getDouble(), 1e3);
		coins.mainasu(new BigDoubleGALBETIA(3.4e18));
		Assert.Equal(1e17, coins.getDouble(), 1e3);
		Assert.Equal(18, coins.sumKETA);
		coins.mainasu(1e17);
		Assert.False(coins.getDataON());
	}

	[Fact]
	public void AddingSomethingTooSmallChangesNothing()
	{
		var big = new BigDoubleGALBETIA(1e300);
		// A 1 is below the 16 digits kept for 1e300, so the sum is unchanged.
		big.plu(1);
		Assert.Equal(301, big.sumKETA);
		Assert.True(big == new BigDoubleGALBETIA(1e300));
	}

	[Fact]
	public void MultipliesAndGrowsPastDoubleRange()
	{
		var hp = new BigDoubleGALBETIA(1e200);
		hp.kakeru(new BigDoubleGALBETIA(1e200));
		Assert.Equal(401, hp.sumKETA);
		// Past the range of a double, getDouble gives -1; the capped getter gives double.MaxValue
		// instead.
		Assert.Equal(-1, hp.getDouble());
		Assert.Equal(double.MaxValue, hp.getDouble_MaxValueIfInfinty());
		Assert.True(hp > new BigDoubleGALBETIA(1e300));
		Assert.True(hp > 1e300);
	}

	[Fact]
	public void OperatorsLeaveTheirOperandsAlone()
	{
		var a = new BigDoubleGALBETIA(10);
		var sum = a + 5;
		Assert.Equal(15, sum.getDouble());
		Assert.Equal(10, a.getDouble());
		var prod = a * 3;
		Assert.Equal(30, prod.getDouble());
		var diff = a - new BigDoubleGALBETIA(4);
		Assert.Equal(6, diff.getDouble());
		Assert.Equal(10, a.getDouble());
	}

	[Fact]
	public void OrdersNegativesZeroAndPositives()
	{
		var minus = new BigDoubleGALBETIA(-100);
		var zero = new BigDoubleGALBETIA(0);
		var small = new BigDoubleGALBETIA(99);
		var large = new BigDoubleGALBETIA(1e40);
		Assert.True(minus < zero);
		Assert.True(zero < small);
		Assert.True(small < large);
		Assert.True(new BigDoubleGALBETIA(-1e40) < minus);
		Assert.True(small >= 99 && small <= 99 && small != 100);
	}

	[Fact]
	public void InfinityAndNaNAreClamped()
	{
		// NaN becomes 0.
		Assert.Equal(0, new BigDoubleGALBETIA(double.NaN).num);
		Assert.True(new BigDoubleGALBETIA(double.PositiveInfinity) > 1e300);
	}

	[Fact]
	public void RatioOfFarApartValuesIsCapped()
	{
		// The ratio is held between 0.00001 and 1000: 1/1e10 gives the floor, and 1e10/1 gives the
		// ceiling.
		Assert.Equal(0.00001, BigDoubleGALBETIA.GetWariai(new BigDoubleGALBETIA(1), new BigDoubleGALBETIA(1e10)));
		Assert.Equal(1000, BigDoubleGALBETIA.GetWariai(new BigDoubleGALBETIA(1e10), new BigDoubleGALBETIA(1)));
		// Values beyond 16 digits still divide correctly: 5e20 / 1e21 gives 0.5.
		Assert.Equal(0.5, BigDoubleGALBETIA.GetWariai(new BigDoubleGALBETIA(5e20), new BigDoubleGALBETIA(1e21)), 6);
	}
}

// The text form that cloud backups are written in.
public class StringMakeDataTests
{
	[Fact]
	public void ReadsBackWhatItWrote()
	{
		string s = ",";
		s = StringMakeData.setInt(s, "lv", 12);
		s = StringMakeData.setIntA(s, "items", new[] { 3, 0, 7 });
		s = StringMakeData.setDoubleA(s, "coin", new[] { 1.5, 2.0, 3.0 });
		s = StringMakeData.setStr(s, "name", "a b");
		Assert.Equal(12, StringMakeData.getInt(s, "lv"));
		Assert.Equal(new[] { 3, 0, 7 }, StringMakeData.getIntA(s, "items"));
		Assert.Equal(new[] { 1.5, 2.0, 3.0 }, StringMakeData.getDoubleA(s, "coin"));
		Assert.Equal("a b", StringMakeData.getStr(s, "name"));
		// A missing key gives an empty array, or zeros of the asked length when a length is given.
		Assert.Empty(StringMakeData.getIntA(s, "missing"));
		Assert.Equal(new double[4], StringMakeData.getDoubleA(s, "missing", 4));
	}
}
