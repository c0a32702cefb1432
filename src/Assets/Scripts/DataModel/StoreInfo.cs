/*
 * Product lists for the four stores, each a list of serializable StoreItem rows with ids, product
 * name, type, counts and exchange amount.
 */
using System;
using System.Collections.Generic;

public class StoreInfo : Singleton<StoreInfo>
{
	public List<StoreItem> DDStoreList;
	public List<StoreItem> CoinStoreList;
	public List<StoreItem> EnergyStoreList;
	public List<StoreItem> MyCardStoreList;
}

[Serializable]
public class StoreItem
{
	public int StoreID;
	public string ProductID;
	public string ProductName;
	public int type;
	public int origin_count;
	public double exchange_count;
	public int isIncrementTime;
	public int increment_percent;
	public int incremnet_count;
}
