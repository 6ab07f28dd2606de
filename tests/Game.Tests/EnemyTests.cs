/*
 * Tests the stage enemy: its patrol through Destination points, sight and chase, alpha-based
 * visibility, death and respawn, fear of the girl while hands are held, and dragging the girl.
 * Boot loads Stage1 from StageScene.Build with one enemy at a chosen spot and yaw, plus optional
 * extra setup, and returns that enemy. Shoot reveals enemies through the player, and Alpha reads
 * the result from the material of the enemy's Circle.001 renderer.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
    static Player player => StageScene.Player;
    static Girl girl => StageScene.Girl;
    static EnemyManager manager => Object.FindObjectOfType<EnemyManager>();

    static Enemy Boot(Vector3 at, float yaw, System.Action more = null)
    {
        Stage.Boot("Stage1", () =>
        {
            StageScene.Build();
            StageScene.Enemy(at).transform.rotation = Quaternion.Euler(0, yaw, 0);
            // The hook runs inside the scene build after the enemy is placed, so it can move the
            // girl or add a wall before play starts.
            more?.Invoke();
        });
        return Object.FindObjectOfType<Enemy>();
    }

    /// <summary>
    /// In the tests below this reads 0 while the enemy is invisible, 0.3 while half visible and 1
    /// once it is shot visible.
    /// </summary>
    static float Alpha(Enemy e) => e.transform.Find("Circle.001").GetComponent<Renderer>().material.color.a;

    /// <summary>
    /// Presses ButtonA, then expects player.enemyVisible within 2 s and the player back in PLAY
    /// within 1 s.
    /// </summary>
    static void Shoot()
    {
        Stage.Press("ButtonA");
        Assert.True(Host.RunUntil(() => player.enemyVisible, 2));
        Assert.True(Host.RunUntil(() => player.m_PlayerState == PlayerState.PLAY, 1));
    }

    /// <summary>
    /// A waypoint whose Destination gets the action strings in order. A value after # carries an
    /// argument, as the patrol test shows with a 0.5 s wait and a turn of about 90 degrees.
    /// </summary>
    static Transform Point(string name, Vector3 at, params string[] actions)
    {
        var go = new GameObject(name);
        go.transform.position = at;
        go.AddComponent<Destination>().actionList.AddRange(actions);
        return go.transform;
    }

    [Fact]
    public void EnemyPatrolsSeesChasesTurnsVisibleDiesAndRespawns()
    {
        Stage.Boot("Stage1", () =>
        {
            StageScene.Build();
            StageScene.Enemy(new Vector3(10, 0, 10), Point("A", new Vector3(10, 0, 10), "Wait#0.5", "Turn#90", "Look", "Move"), Point("B", new Vector3(10, 0, 13), "Turn#180"));
        });
        var enemy = Object.FindObjectOfType<Enemy>();
        Assert.True(Host.RunUntil(() => enemy.transform.position.z > 12.7f, 4), "walks to B");
        Assert.True(Host.RunUntil(() => enemy.actionCommandState == ActionCommandState.Wait, 4), "back at A, waits");
        Vector3 waitingAt = enemy.transform.position;
        Host.Run(0.3f);
        Assert.Equal(waitingAt, enemy.transform.position);
        float yaw = enemy.transform.eulerAngles.y;
        Assert.True(Host.RunUntil(() => enemy.actionCommandState == ActionCommandState.Turn, 0.5f));
        Assert.True(Host.RunUntil(() => enemy.actionCommandState == ActionCommandState.Look, 2));
        Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(yaw, enemy.transform.eulerAngles.y)), 89, 91);
        Assert.True(Host.RunUntil(() => enemy.actionCommandState == ActionCommandState.Move, 2));
        Assert.True(Vector3.Angle(enemy.transform.forward, Vector3.forward) < 10, "looks at B");
        Assert.True(Host.RunUntil(() => enemy.transform.position.z > 12.7f, 4), "walks to B again");
        Assert.True(Host.RunUntil(() => enemy.actionCommandState == ActionCommandState.Turn, 1), "turns at B");
        Assert.True(Host.RunUntil(() => enemy.actionCommandState == ActionCommandState.Wait, 5), "and comes back to A's Wait");

        // Enemy at z 5 facing the origin, with the girl moved to z -3. It must go to Vigilance,
        // then Chase, and close in below z 3.
        enemy = Boot(new Vector3(0, 0, 5), 180, () => girl.transform.position = new Vector3(0, 0, -3));
        Assert.True(Host.RunUntil(() => enemy.moveState == MoveState.Vigilance, 0.5f));
        Assert.True(Host.RunUntil(() => enemy.moveState == MoveState.Chase, 1));
        Assert.True(Host.RunUntil(() => enemy.transform.position.z < 3, 2), "chases the player");

        // Enemy at z 8 is shot fully visible, then moved to z 0.5 while hands are held. It must
        // die within 0.5 s with its collider off. Within 2.5 s it must respawn at z 8 with the
        // collider back on.
        enemy = Boot(new Vector3(0, 0, 8), 0);
        var alpha = enemy.GetComponent<EnemyAlpha>();
        Stage.Press("ButtonB");
        Shoot();
        Assert.Equal(VisibleState.Visible, alpha.visibleState);
        Assert.Equal(1, Alpha(enemy));
        Stage.Press("ButtonB");
        Assert.True(player.ikActive);
        enemy.transform.position = new Vector3(0, 0, 0.5f);
        Assert.True(Host.RunUntil(() => enemy.GetIsDead, 0.5f));
        Assert.False(enemy.GetComponent<CapsuleCollider>().enabled);
        Assert.True(Host.RunUntil(() => !enemy.GetIsDead, 2.5f), "respawns after the wait");
        Assert.Equal(new Vector3(0, 0, 8), enemy.transform.position);
        Assert.True(enemy.GetComponent<CapsuleCollider>().enabled);
    }

    [Fact]
    public void APlayerBehindOrBehindAWallIsNotSeen()
    {
        var enemy = Boot(new Vector3(0, 0, 5), 0);
        Host.Run(3);
        Assert.Equal(MoveState.NormalMove, enemy.moveState);

        enemy = Boot(new Vector3(0, 0, 5), 180, () =>
        {
            var wall = new GameObject("Wall");
            wall.transform.position = new Vector3(0, 1, 2.5f);
            wall.AddComponent<BoxCollider>().size = new Vector3(10, 4, 0.5f);
        });
        Host.Run(3);
        Assert.Equal(MoveState.NormalMove, enemy.moveState);
    }

    [Fact]
    public void AVisibleEnemyIsAfraidOfTheGirlWhileHandsAreHeld()
    {
        var enemy = Boot(new Vector3(0, 0, 8), 0);
        Stage.Press("ButtonB");
        Shoot();
        Stage.Press("ButtonB");
        Assert.True(player.ikActive);
        enemy.transform.position = new Vector3(1, 0, 1.8f);
        Assert.True(Host.RunUntil(() => enemy.moveState == MoveState.Afraid, 0.5f));
        Stage.Press("ButtonB");
        Assert.True(Host.RunUntil(() => enemy.moveState != MoveState.Afraid, 0.5f));

        enemy = Boot(new Vector3(0, 0, 5), 180);
        Assert.True(Host.RunUntil(() => enemy.moveState == MoveState.Vigilance, 0.5f));
        // Here the enemy is made visible by a direct call while in Vigilance. It must be Afraid
        // after 0.3 s with its yaw still 0 to one decimal place.
        enemy.GetComponent<EnemyAlpha>().AlphaVisibleStateChange(1f, VisibleState.Visible);
        enemy.transform.position = new Vector3(1, 0, 1.8f);
        enemy.transform.rotation = Quaternion.identity;
        Host.Run(0.3f);
        Assert.Equal(MoveState.Afraid, enemy.moveState);
        Assert.Equal(0, enemy.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void TheEnemyDragsTheGirlAndTheButtonBRescuePullsHerBack()
    {
        // The enemy sits 1.6 units along x facing -x (yaw 270). It must start DraggingGirl within
        // 0.5 s, which clears the held hands, and reach Drag within 2 s. After one more second the
        // girl must be below y -0.1.
        var enemy = Boot(new Vector3(1.6f, 0, 0.3f), 270);
        Assert.True(Host.RunUntil(() => manager.DraggingGirl, 0.5f));
        Assert.False(player.ikActive);
        Assert.True(Host.RunUntil(() => enemy.moveState == MoveState.Drag, 2));
        Host.Run(1);
        Assert.True(girl.transform.position.y < -0.1f, "she sinks");
        // Up to 30 presses 0.1 s apart must end the drag. Afterwards the girl is back at y 0 to
        // three places, the enemy is dead and DragEnd is false.
        for (int i = 0; i < 30 && manager.DraggingGirl; i++)
        {
            Stage.Press("ButtonB");
            Host.Run(0.1f);
        }
        Assert.False(manager.DraggingGirl);
        Assert.Equal(0, girl.transform.position.y, 3);
        Assert.True(enemy.GetIsDead);
        Assert.False(manager.DragEnd);
    }

    [Fact]
    public void EnemyAlphaFollowsItsVisibleState()
    {
        var enemy = Boot(new Vector3(0, 0, 5), 0);
        var alpha = enemy.GetComponent<EnemyAlpha>();
        Assert.Equal(VisibleState.Invisible, alpha.visibleState);
        Assert.Equal(0, Alpha(enemy));
        Stage.Press("ButtonB");
        Assert.True(Host.RunUntil(() => alpha.visibleState == VisibleState.Half_Visible, 1.5f));
        Assert.True(Host.RunUntil(() => Mathf.Abs(Alpha(enemy) - 0.3f) < 0.001f, 0.5f));
        Shoot();
        Assert.Equal(1, Alpha(enemy));
        Assert.True(Host.RunUntil(() => alpha.visibleState == VisibleState.Half_Visible, 3.5f), "recovers after recoverTime");
        Assert.True(Host.RunUntil(() => Mathf.Abs(Alpha(enemy) - 0.3f) < 0.001f, 0.5f));
    }

    [Fact]
    public void NoRespawnWhenTheManagerSaysSo()
    {
        var enemy = Boot(new Vector3(0, 0, 8), 0);
        // With notRespown set before the kill, the enemy must still be dead 4 s later, beyond the
        // 2.5 s respawn window of the first test.
        manager.notRespown = true;
        Stage.Press("ButtonB");
        Shoot();
        Stage.Press("ButtonB");
        enemy.transform.position = new Vector3(0, 0, 0.5f);
        Assert.True(Host.RunUntil(() => enemy.GetIsDead, 0.5f));
        Host.Run(4);
        Assert.True(enemy.GetIsDead);
    }
}
