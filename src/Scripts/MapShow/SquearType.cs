// 格子类型（Squear.show 里由 int 转换，没有用到任何成员）
public enum SquearType {
}
