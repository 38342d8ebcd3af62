/*
 * Checks the money rules through GameState, InProcess and Purchase. A balance that fails its check
 * reads as zero, spending falls back from cash to gold, a refused purchase takes nothing, and
 * members pay less.
 */
using Xunit;

namespace Tests
{
	public class BalanceTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts from InProcess.Start
		/// with membership off.
		/// </summary>
		public BalanceTests()
		{
			InProcess.Start();
			GameState.IsMember = false;
		}

		[Fact]
		public void ABalanceWhoseCheckFailsReadsZero()
		{
			InProcess.SetBalances(5000, 40);
			DataStore.SetString("CashString", "900000");
			DataStore.SetInt("Gold", 900);
			Assert.Equal(0, GameState.Cash);
			Assert.Equal(0, GameState.Gold);
			InProcess.SetBalances(5000, 40);
			Assert.Equal(5000, GameState.Cash);
			Assert.Equal(40, GameState.Gold);
		}

		[Fact]
		public void SpendingTakesCashWhenThereIsEnoughElseGoldAtOneGoldPerHundred()
		{
			InProcess.SetBalances(1000, 50);
			GameState.SpendCashOrGold(800);
			Assert.Equal(200, GameState.Cash);
			// Cash of 200 is short of 1250, so gold pays instead. 12.5 gold rounds up to 13, which
			// leaves 50 - 13 = 37.
			GameState.SpendCashOrGold(1250);
			Assert.Equal(200, GameState.Cash);
			Assert.Equal(37, GameState.Gold);
		}

		[Fact]
		public void PurchaseWithoutTheMoneyIsRefusedAndTakesNothing()
		{
			InProcess.SetBalances(400, 3);
			Assert.Equal(PurchaseStatus.INSUFFICIENT_FUNDS, Purchase.Item(500));
			Assert.Equal(PurchaseStatus.INSUFFICIENT_FUNDS, Purchase.Item(500, PaymentType.GOLD));
			Assert.Equal(400, GameState.Cash);
			Assert.Equal(3, GameState.Gold);
			// The true flag makes the 300 be paid in gold at one gold per hundred, so all 3 gold
			// go and cash stays at 400.
			Assert.Equal(PurchaseStatus.COMPLETE, Purchase.Item(300, true));
			Assert.Equal(400, GameState.Cash);
			Assert.Equal(0, GameState.Gold);
		}

		[Fact]
		public void MembersPayEightyPercent()
		{
			Assert.Equal(1000, Utility.MemberDiscount(1000));
			GameState.IsMember = true;
			Assert.Equal(800, Utility.MemberDiscount(1000));
			GameState.IsMember = false;
		}
	}
}
