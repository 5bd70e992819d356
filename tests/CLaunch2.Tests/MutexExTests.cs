using System.Threading;
using Xunit;

namespace CLaunch2.Tests
{
	public class MutexExTests
	{
		// The single-instance rule of Program.Main rests on this: while one owner holds the name,
		// a second Create fails.
		[Fact]
		public void SecondCreateOfTheSameNameFails()
		{
			Assert.True(new MutexEx("CLaunch2.Tests.mutex").Create());
			bool second = true;
			var th = new Thread(() => second = new MutexEx("CLaunch2.Tests.mutex").Create());
			th.Start();
			th.Join();
			Assert.False(second);
		}
	}
}
