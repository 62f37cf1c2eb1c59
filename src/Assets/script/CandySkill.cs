// 怪物放到武器盒上的技能（值即怪物的 skillType）：冰封、火球、毒咒、迷雾
public enum CandySkill {
	/// <summary>
	/// none is 0, the default value of an unset field of this enum.
	/// </summary>
	none = 0,
	ice = 1,
	fire = 2,
	du = 3,
	fog = 4
}
