// 武器盒种类（即 candyKind）：代码只用到 2 盾、5 血
public enum CandyType {
	dun = 2,
	xue = 5
}
