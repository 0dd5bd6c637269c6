/*
 * Extends PelviRio's CitrusGameEvent with one string field, payResult.
 */
using PelviRio;

namespace Garvora.Athena
{
	/// <summary>
	/// 模拟支付回调的事件，payResult为pay回调的json
	/// </summary>
	public class FakePayEvent : CitrusGameEvent
	{
		public string payResult;
	}
}
