/*
 * Gift lists; sortGift swaps the selected gift with the drawn one in mGiftInfo, which changes
 * nothing when both indexes are the same.
 */
using System.Collections.Generic;

public class GiftInfo : Singleton<GiftInfo>
{
	public List<Gift> mGiftInfo;
	public int drawNumber;
	public int selectNumber;

	public void sortGift()
	{
		Gift temp = mGiftInfo[selectNumber];
		mGiftInfo[selectNumber] = mGiftInfo[drawNumber];
		mGiftInfo[drawNumber] = temp;
	}
}

public class GiftBoxInfo : Singleton<GiftBoxInfo>
{
	public List<Gift> mGiftBox;
}
