using System.Collections.Generic;
using AthenaSDKV4;
using PelviRio;
using UnityEngine;

namespace Garvora.Athena
{
	/// <summary>
	/// 发起支付（Lua调用）。结果由AthenaCallback的pay回调处理，到账以服务器查询为准
	/// </summary>
	public static class PayHelper
	{
		public static void Pay(string buyId)
		{
			ShopInfoSheet sheet = SimpleSingleton<ConfManager>.Instance.LoadShopInfoSheet();
			sheet.InitDictionary();
			ShopInfoData info = sheet.GetShopInfoData(buyId);
			if (info == null)
			{
				Debug.LogError("PayHelper: unknown buy id " + buyId);
				return;
			}

			AthenaVariable.pay_itemid = buyId;
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("productId", info.BuyIdAndroid);
			dict.Add("productName", info.Name);
			dict.Add("productDesc", info.Desc);
			dict.Add("price", info.Price);
			dict.Add("role_id", AthenaVariable.role_id);
			dict.Add("role_name", AthenaVariable.role_name);
			dict.Add("server_id", Config.ServerId);
			AthenaSDK.getInstance().Invoke("platform", "pay", dict);
		}
	}
}
