// Stand-in for the game server: the collection book. After each request, an item of the book or a
// card held for the first time is collected and announced.
using ServerNet.Protocol.Tcp;

namespace GameServer
{
	public partial class CServerDispatcher
	{
		private void SendCollectionInserts(CServerSession s_)
		{
			if (false == s_.IsPlaying || false == s_.MemInWorld)
				return;

			CServerCharacter c = s_.MemCharacter;
			X2G_IT_ITEM_COLLECTION_INSERT_ACK items = New<X2G_IT_ITEM_COLLECTION_INSERT_ACK>();
			foreach (CServerItem item in c.MemItems)
			{
				if (false == MemServer.MemCollectionItemCodes.Contains(item.MemItemCode) || c.MemItemCollection.Contains(item.MemItemCode))
					continue;
				c.MemItemCollection.Add(item.MemItemCode);
				items.itemcollection.Add(new _stItemCollection { code = item.MemItemCode });
			}
			if (0 < items.itemcollection.Count)
			{
				items.result = RESULT_T.SUCCESS;
				s_.Send(PACKET.X2G_IT_ITEM_COLLECTION_INSERT_ACK, items);
			}

			X2G_IT_CARD_COLLECTION_INSERT_ACK cards = New<X2G_IT_CARD_COLLECTION_INSERT_ACK>();
			foreach (CServerCard card in c.MemCards)
			{
				if (c.MemCardCollection.Contains(card.MemCode))
					continue;
				c.MemCardCollection.Add(card.MemCode);
				cards.cardcollection.Add(new _stCardCollection { code_ = card.MemCode, maxlevel_ = 0 });
			}
			if (0 < cards.cardcollection.Count)
			{
				cards.result = RESULT_T.SUCCESS;
				s_.Send(PACKET.X2G_IT_CARD_COLLECTION_INSERT_ACK, cards);
			}
		}
	}
}
