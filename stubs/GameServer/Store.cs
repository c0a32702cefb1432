// Stand-in for the CatTrip server's shops: consume items for coins, coins and energy for diamonds, diamonds for real money.
// Real money is paid only when the billing check (IsPaid) says so.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public static partial class CatTripServer
	{
		// The billing check: whether the store (Google Play, MyCard) has been paid for the order purchaseID; unset, no order is ever paid.
		public static Func<string, bool> IsPaid;

		static ISFSObject BuyConsumeItem(UserRecord p, ISFSObject req)
		{
			JsonNode data = Row("ConsumeItemList", "ConsumeItemID", req.GetInt("ConsumeItemID"));
			JsonObject item = data == null ? null : p.Item("UserConsumeItem", data.I("ConsumeItemID"));
			if (item == null || p["LV"] < data.I("ConsumeItemUnlockUserLV")) return Fail("CI001", "沒有這個道具");
			if (item.I("Count") >= data.I("ConsumeItemMax")) return Fail("CI002", "道具已經滿了");
			if (!PayCoin(p, data.I("ConsumeItemBuyCoin"))) return Fail("CI003", "金幣不足");
			item.Plus("Count", 1);
			ISFSObject r = Ok();
			PutWallet(r, p, "Coin");
			r.PutSFSObject("UserConsumeItem", Sfs(item));
			return r;
		}

		// A store item of the given type (1 diamonds for money, 2 coins, 3 energy, 4 MyCard), or null.
		static JsonNode StoreItem(ISFSObject req, params int[] types)
		{
			JsonNode item = Row("StoreList", "StoreID", req.GetInt("StoreID"));
			return item != null && types.Contains(item.I("type")) ? item : null;
		}

		static ISFSObject BuyCoin(UserRecord p, ISFSObject req)
		{
			JsonNode item = StoreItem(req, 2);
			if (item == null) return Fail("SC001", "沒有這個商品");
			if (!PayDiamond(p, (int)(double)item["exchange_count"])) return Fail("SC002", "鑽石不足");
			p["Coin"] += item.I("increment_count");
			ISFSObject r = Ok();
			PutWallet(r, p, "RedDiamond", "BlueDiamond", "Coin");
			return r;
		}

		// Bought energy is extra energy, beyond the refilling kind.
		static ISFSObject BuyEnergy(UserRecord p, ISFSObject req)
		{
			JsonNode item = StoreItem(req, 3);
			if (item == null) return Fail("SE001", "沒有這個商品");
			if (!PayDiamond(p, (int)(double)item["exchange_count"])) return Fail("SE002", "鑽石不足");
			Refill(p);
			p["ExtraEnergy"] += item.I("increment_count");
			ISFSObject r = Ok();
			PutWallet(r, p, "BlueDiamond", "RedDiamond");
			r.PutSFSArray("UserEnergy", EnergyDetail(p));
			return r;
		}

		static ISFSObject getStoreList(UserRecord p, ISFSObject req)
		{
			ISFSObject r = Ok();
			r.PutSFSArray("StoreList", Arr(List("StoreList")));
			return r;
		}

		// Opens an order for a real-money item; the client then pays the store with PurchaseID as its payload.
		static ISFSObject getPurchaseID(UserRecord p, ISFSObject req)
		{
			JsonNode item = StoreItem(req, 1, 4);
			if (item == null || (string)item["ProductID"] != req.GetUtfString("productID")) return Fail("PI001", "沒有這個商品");
			Order order = new Order { PurchaseID = "CT" + (++lastOrder).ToString("00000000"), ProductID = (string)item["ProductID"], StoreID = item.I("StoreID") };
			p.Orders.Add(order);
			ISFSObject r = Ok();
			r.PutUtfString("PurchaseID", order.PurchaseID);
			r.PutUtfString("SeeID", (20000 + lastOrder).ToString());
			return r;
		}

		// Credits the diamonds of an open order of this user whose PurchaseID the store's signed data carries, once IsPaid says it is paid.
		static ISFSObject BuyDiamond(UserRecord p, ISFSObject req)
		{
			string signedData = req.GetUtfString("signedData") ?? string.Empty;
			Order order = p.Orders.Find(o => o.StoreID == req.GetInt("StoreID") && o.ProductID == req.GetUtfString("productID") && signedData.Contains(o.PurchaseID));
			if (order == null) return Fail("BD001", "找不到這筆訂單");
			if (IsPaid == null || !IsPaid(order.PurchaseID)) return Fail("BD002", "這筆訂單尚未付款");
			p.Orders.Remove(order);
			p["BlueDiamond"] += Row("StoreList", "StoreID", order.StoreID).I("increment_count");
			p["HadPay"] = 1;
			ISFSObject r = Ok();
			PutWallet(r, p, "BlueDiamond");
			return r;
		}
	}
}
