/// <summary>
/// Members are numbered from zero in order, so None is 0 and is what an unset field or default
/// value holds. Unity stores enum fields by number, so add new members at the end to keep saved
/// values meaning the same thing.
/// </summary>
public enum Faces
{
    None,
    Director,
    Girl, 
    GirlAngry, 
    GirlWonder,
    Banker,
    BankerAngry,
    BankerWonder,
    BankerSarcasm,
    Worker
}
/// <summary>
/// эффект
/// </summary>
public enum FxType
{
    Framework,
    Dust
}

/// <summary>
/// позиция
/// </summary>
public enum GUICharactersPosition
{
    None,
    Right,
    Left
}

/// <summary>
/// товары
/// </summary>
public enum Goods
{
	None,
    Cash,
    Wood,
    Stone,
    Water
}

/// <summary>
/// тип информации
/// </summary>
public enum InfoType
{
    None,
    PriceJob,
    NoGoods,
    NoWorkers,
    NoPath,
    NoTrain,
    Simaphore,
    Office,
    Factory,
    Watertower,
    Logging,
    PatOffice
}

/// <summary>
/// статус работ
/// </summary>
public enum JobStatus
{
	None,
	Waiting,
    WaitingOrderMultiClick,
    Worker,
	WorkerMove,
	JobEnd
}
/// <summary>
/// работы
/// </summary>
public enum Jobs
{
	None,
    Trees,
    Simaphore,
    Office,
    Railroad,
    Mail,
    RailroadWeed,
    RailroadBridge,
    JobRiverWall,
    Stone,
    Sawmill,
    Quarry,
    Well,
    WaterPump,
    Sheriff,
    Watertower,
    Bizon,
    RailroadSand,
    Bridge2,
    Station,
    Logging,
    PostOffice,
    RiverWallBlock
}

/// <summary>
/// цвет числа
/// </summary>
public enum MGUINumberColor
{
    Default,
    Red,
    Gray
}

/// <summary>
/// id панели
/// </summary>
public enum MGUIPanels
{
    /// <summary>
    /// There is no None member here, so Menu is value 0 and is what an unassigned field holds.
    /// </summary>
    Menu,
    Options,
    ExitToMenu,
    QuestionExit,
    RestartLevel,
    TimeOver,
    Congratulations,
    Profile,
    ProfileRemove,
    Scores,
    SelectGameMode
}
/// <summary>
/// таблицы
/// </summary>
public enum ScoresType
{
	None,
    Level,
    FreeGoods,
    FastGame,
    FreeTime,
    NewCalcLevel,
    NewCalcGlobal,
    NewCalcLevelNoTime,
    NewCalcGlobalNoTime,
	Global
}

/// <summary>
/// баз звук
/// </summary>
public enum SoundBase
{
    Cash
}
/// <summary>
/// анимации пешки
/// </summary>
public enum WorkerAnimation
{
	/// <summary>
	/// Renaming a member also changes the text ToString gives for it, lowercase included.
	/// </summary>
	None,
	run,
	run_timber,
	swingaxe,
	hammer,
	pick,
	mail,
	stone,
	water,
	shovel,
    boards
}
/// <summary>
/// отображаемость пешки
/// </summary>
public enum WorkerMessages
{
	None,
	NoGoods,
	NoWorker,
	NoPath
}
