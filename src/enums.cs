/// <summary>
/// Three enums; Scenes casts loop indices to zhidanEnum (0 to 2) and bossEnum (0 to 4).
/// </summary>
public enum stateEnum { run, loding }

public enum zhidanEnum { level1, level2, level3, level5 }

public enum bossEnum { boss1, boss2, boss3, boss4, boss5 }
