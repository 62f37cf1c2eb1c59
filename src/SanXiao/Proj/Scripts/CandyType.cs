// 武器盒种类（candyKind 1..6）；4 水晶剑在代码里没有名字
public enum CandyType {
	gongji = 1,
	dun = 2,
	jinbi = 3,
	xue = 5,
	jinzhuan = 6
}
