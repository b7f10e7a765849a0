// The game's enums. TipoToken values are stored in the level files (BoardTabSave), so keep their order.

public enum TipoToken
{
	Token,
	Bomb,
	SuperBomb,
	HummingBird,
	Butterfly,
	Earth,
	EarthGem,
	Box,
	Rock,
	RollingRock,
	Weed
}

public enum EditorOperation
{
	CreateTab,
	Special1,
	Special2,
	Special3,
	Special4,
	Special5,
	Box,
	Earth,
	EarthGem,
	Rock,
	RollingRock,
	Weed,
	Ice,
	Chain1,
	Chain2,
	Butterfly,
	NoSpawn,
	EmptyAtStart
}

public enum ActiveOperationType
{
	Normal,
	Building,
	BuildingRoad
}

public enum BoardStatus
{
	bsShowing,
	bsPlaying,
	bsCompletedWaitFinish,
	bsCompleted,
	bsNotCompleted
}

public enum HintArrowDirection
{
	Left,
	Right,
	Up,
	Down
}

public enum GameLanguage
{
	AutoDetect,
	English,
	Frech,
	German,
	Portuguese,
	Spanish,
	Italian,
	Dutch
}

// formGameMode uses the value as the toggle index.
public enum GameMode
{
	gmUntimed = 0,
	gmTimed = 1,
	gmPieceOfCake = 2
}

public enum GardenInterfaceEffect
{
	Pop,
	OnlyShow,
	SlideLeft,
	SlideRight,
	SlideTop,
	SlideDown
}

public enum Direction
{
	Up,
	Down,
	Left,
	Right
}

public enum SpriteStatus
{
	Loaded,
	Placed,
	BuildMode,
	Selected
}

public enum VisitorType
{
	People,
	Halloween
}

public enum Visibility
{
	Idle,
	FadeIn,
	FadeOut
}

public enum WalkerMoveStatus
{
	Walking,
	Olhando,
	Sleeping
}

public enum PlayerLabelInfo
{
	Level,
	LevelFormatted,
	Score,
	Coin,
	Gem
}

public enum GlowStatus
{
	Indo,
	Vindo
}

public enum TutorialPerson
{
	Jack,
	Princess
}

public enum MoveDirection
{
	Down,
	Left,
	Up,
	Right
}

public enum TileStatus
{
	Free
}

public enum CSpriteSaveType
{
	ScenarioItem,
	BoughtItem
}

// The default (0) is the plain build; BigFish gets its own extras form.
public enum Publisher
{
	BigFish = 1
}

// A save's default (0) is not BUILD.
public enum ENUM_BUILD_STATUS
{
	BUILD = 1
}
