//计费点 名字即计费的商品id
public enum PAYITEM {
	/// <summary>
	/// Values run from 0 (coins5b) to 8 (resure) in declaration order.
	/// </summary>
	coins5b,
	coins8b,
	coins1q,
	coins3q,
	coins5q,
	smallgift,
	supergift,
	biggift,
	resure
}
