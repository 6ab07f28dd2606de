/// <summary>
/// Scene identifiers, such as the one Skip passes to ChangeScene; NULL is zero, so an unset field
/// holds NULL, and later members count up in declaration order.
/// </summary>
public enum SceneType
{
    NULL = 0,       //Nothing
    Title,
    OP,
    Stage1,
    Stage2,
    Stage3,
    BossStage,
    Demo_3_1,
    Demo_3_2,
    Demo_3_Play,
    DemoPrologue_2_1,
    DemoPrologue_2_2,
    DemoPrologue_3,
    DemoPrologue_4,
    Prologue1_2Stage1,
    Prologue1_2Stage2,
    Tutorial,
    Tutorial_Prologue2,
    Tutorial_Prologue3,
    BossDemo01,
    BossDemo02,
    Stage1_Prologue,
    Stage2_Prologue,
    Tutorial_Prologue,
    OP2,
    Prologue1_2Stage3,
    Stage3_Prologue,
    Opening2_2,
    Opening2_3,
    OP2_Play,
    TutorialDemo,
    Tutorial02,
    BossDemo03,
    ED,
}
