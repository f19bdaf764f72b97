/// <summary> GameCube.TrappedType values: 1 caged, 2 stuck in mud (cannot move). </summary>
public enum TrappedFruitType {
	Type_Fix = 2
}
