/// <summary>
/// Inspector settings of TsAdsManager: where the banner sits, whose store page "more fun" opens, and
/// whether ad requests are child-directed (Game2D).
/// </summary>
public enum AMPosition { Top, Bottom }

public enum AccountName { JalvaNex, DorralorStudio, BrameFen, TalriZa, BrataLio, SelvaLin, RenbeBex }

public enum GameType { Game2D, Game3D }
