/*
 * Drives the puzzle board through its behaviour. Each test builds a board with Scenes helpers
 * inside Play.Board, plays it with taps, drags, raw touches and waits, then checks piece cells,
 * component state and the beam read back from Play.Laser. Points builds the expected beam as its
 * start, each turn and its end. By the expected numbers, a piece in column 9 spans x 9 to 10,
 * mirrors turn the beam at their centre, blockers stop it at their near face, and a beam that
 * meets nothing runs 25 units on.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The laser, mirrors, blockers, bombs and cores, played by touches.
/// </summary>
public class BoardTests
{
    /// <summary>
    /// Pairs the flat numbers as x, y: Points(15.5f, 8.5f, 3.5f, 8.5f) gives two points, and an odd
    /// trailing value is dropped because the length is halved by integer division.
    /// </summary>
    static Vector2[] Points(params float[] xy)
    {
        Vector2[] points = new Vector2[xy.Length / 2];
        for (int i = 0; i < points.Length; i++)
            points[i] = new Vector2(xy[2 * i], xy[2 * i + 1]);
        return points;
    }

    [Fact]
    public void LaserTurnsAtMirrorCentresAndStopsAtTheBlockersHitPoint()
    {
        Play.Board(() =>
        {
            Scenes.Board(15, 8, Vector3.left);
            Scenes.Mirror("A", 3, 8, 2, false);
            Scenes.Mirror("B", 3, 2, 1, false);
            Scenes.Wall("Wall", 9, 2);
        });

        // The beam starts at the centre of cell (15, 8), turns at A (3.5, 8.5) and B (3.5, 2.5),
        // then runs right until the wall in column 9 stops it at x 9, its left face.
        Assert.Equal(Points(15.5f, 8.5f, 3.5f, 8.5f, 3.5f, 2.5f, 9f, 2.5f), Play.Laser());
    }

    [Fact]
    public void ABeamThatComesBackToAMirrorOnItsPathEndsThere()
    {
        Play.Board(() =>
        {
            Scenes.Board(3, 0, Vector3.up);
            Scenes.Mirror("B", 3, 2, 4, false);
            Scenes.Mirror("A", 3, 8, 1, false);
            Scenes.Mirror("D", 9, 8, 2, false);
            Scenes.Mirror("C", 9, 2, 3, false);
        });

        // The path closes at B, so (3.5, 2.5) is both the last turn and the end, and it appears
        // twice.
        Assert.Equal(Points(3.5f, .5f, 3.5f, 2.5f, 3.5f, 8.5f, 9.5f, 8.5f, 9.5f, 2.5f, 3.5f, 2.5f, 3.5f, 2.5f), Play.Laser());
    }

    [Fact]
    public void TwoOppositeMirrorsStopTheBeamAndALastMirrorDrawsA25UnitTail()
    {
        Play.Board(() =>
        {
            Scenes.Board(15, 8, Vector3.left);
            Scenes.Mirror("A", 3, 8, 2, false);
            Scenes.Mirror("B", 3, 2, 4, false);
            Scenes.Wall("Beyond", 3, 0);
        });
        // With orientations 2 and 4 the beam ends at B and never reaches the wall below it at row
        // 0.
        Assert.Equal(Points(15.5f, 8.5f, 3.5f, 8.5f, 3.5f, 2.5f), Play.Laser());

        Play.Tap(3, 2);
        // After one tap, B sends the beam right with nothing in its way, so it ends 25 units past
        // B: 3.5 + 25 = 28.5.
        Assert.Equal(Points(15.5f, 8.5f, 3.5f, 8.5f, 3.5f, 2.5f, 28.5f, 2.5f), Play.Laser());
    }

    [Fact]
    public void TappingAMirrorStepsItsOrientationRotatesItAndRecasts()
    {
        Play.Board(() =>
        {
            Scenes.Board(15, 8, Vector3.left);
            Scenes.Mirror("M", 3, 8, 4, false);
        });
        Reflective_Object mirror = Play.Find<Reflective_Object>("M");

        Play.Tap(3, 8);
        // Orientation 4 wraps to 1 on a tap; orientation 1 reads 0 degrees of z rotation and 2
        // reads 90.
        Assert.Equal(1, mirror.orientation);
        Assert.Equal(0f, mirror.transform.rotation.eulerAngles.z);
        Assert.Equal("Mirror", Play.Find<AudioSource>("OneOffAudio").clip.name);
        Assert.Equal(Points(15.5f, 8.5f, 3.5f, 8.5f), Play.Laser());

        Play.Tap(3, 8);
        Assert.Equal(2, mirror.orientation);
        Assert.Equal(90f, mirror.transform.rotation.eulerAngles.z);
        // At orientation 1 the beam stops at the mirror itself; at 2 it turns down and runs 25
        // units: 8.5 - 25 = -16.5.
        Assert.Equal(Points(15.5f, 8.5f, 3.5f, 8.5f, 3.5f, -16.5f), Play.Laser());
    }

    [Fact]
    public void TappingASpriteMirrorSwapsItsSpriteAndTheBeamTurnsAtIt()
    {
        Sprite[] sprites = { Scenes.Blank("right"), Scenes.Blank("down"), Scenes.Blank("left"), Scenes.Blank("up") };
        Play.Board(() =>
        {
            Scenes.Board(15, 8, Vector3.left);
            ReflectiveObject_New mirror = Scenes.Piece("New", 3, 8, "Reflectors").AddComponent<ReflectiveObject_New>();
            mirror.spriteSet = sprites;
            mirror.orientation = 4;
            mirror.mirrorClip = Scenes.Clip("Mirror", .3f);
        });
        // Orientation 4 turns the beam up, 25 units past the mirror: 8.5 + 25 = 33.5.
        Assert.Equal(Points(15.5f, 8.5f, 3.5f, 8.5f, 3.5f, 33.5f), Play.Laser());

        Play.Tap(3, 8);
        Assert.Equal(1, Play.Find<ReflectiveObject_New>("New").orientation);
        // Orientation 1 shows the first sprite of spriteSet, and at that orientation the beam ends
        // at the mirror.
        Assert.Same(sprites[0], Play.Find<SpriteRenderer>("New").sprite);
        Assert.Equal(Points(15.5f, 8.5f, 3.5f, 8.5f), Play.Laser());
    }

    [Fact]
    public void AFixedMirrorIsNeitherTurnedNorPickedUp()
    {
        Play.Board(() =>
        {
            Scenes.Board(15, 8, Vector3.left);
            Scenes.Mirror("Fixed", 5, 5, 2, true);
        });

        Play.Tap(5, 5);
        Play.Drag(5, 5, 7, 5);
        Assert.Equal(2, Play.Find<Reflective_Object>("Fixed").orientation);
        Assert.Equal(Play.Cell(5, 5), (Vector2)GameObject.Find("Fixed").transform.position);
    }

    [Fact]
    public void DraggingAMirrorCarriesItCellByCellAndSnapsItIntoTheBeam()
    {
        Play.Board(() =>
        {
            Scenes.Board(15, 8, Vector3.left);
            Scenes.Mirror("M", 5, 5, 2, false);
        });
        GameObject mirror = GameObject.Find("M");

        // Raw touches let the held state be checked mid-drag; the piece follows the touch cell by
        // cell, here diagonally from (5, 5) to (3, 7).
        Play.Touch(TouchPhase.Began, 5, 5);
        Play.Touch(TouchPhase.Moved, 4, 6);
        Play.Touch(TouchPhase.Moved, 3, 7);
        Assert.Equal(Play.Cell(3, 7), (Vector2)mirror.transform.position);
        // While the piece is held, its collider is off, its sprite alpha is 0.2, and the shown
        // TileIndicator sits on its cell.
        Assert.False(mirror.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(.2f, mirror.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(Play.Cell(3, 7), (Vector2)GameObject.Find("TileIndicator").transform.position);
        Assert.True(Play.Find<SpriteRenderer>("TileIndicator").enabled);

        Play.Touch(TouchPhase.Moved, 3, 8);
        Play.Touch(TouchPhase.Ended, 3, 8);
        Program.Frames(2);
        Assert.Equal(Play.Cell(3, 8), (Vector2)mirror.transform.position);
        Assert.True(mirror.GetComponent<BoxCollider2D>().enabled);
        // A drag keeps orientation 2, which turns the beam down from (3.5, 8.5) to y -16.5.
        Assert.Equal(2, mirror.GetComponent<Reflective_Object>().orientation);
        Assert.Equal(Points(15.5f, 8.5f, 3.5f, 8.5f, 3.5f, -16.5f), Play.Laser());
    }

    [Fact]
    public void ADropOnATakenCellPutsThePieceBack()
    {
        Play.Board(() =>
        {
            Scenes.Board(15, 8, Vector3.left);
            Scenes.Mirror("M", 5, 5, 2, false);
            Scenes.Wall("Wall", 7, 5);
        });

        // The wall in column 7 takes the drop cell, so the mirror returns to (5, 5) with its
        // collider back on.
        Play.Drag(5, 5, 7, 5);
        Assert.Equal(Play.Cell(5, 5), (Vector2)GameObject.Find("M").transform.position);
        Assert.True(Play.Find<BoxCollider2D>("M").enabled);
    }

    [Fact]
    public void TappingASlidingBlockerMovesItOneStepAndRecasts()
    {
        Play.Board(() =>
        {
            Scenes.Board(15, 8, Vector3.left);
            Light_Blocker slider = Scenes.Slider<Light_Blocker>("Slider", 12, 8);
            slider.topDown = true;
            slider.stepValue = 1;
            slider.scrapeClip = Scenes.Clip("Scrape", .3f);
            Scenes.Wall("Wall", 2, 8);
        });
        // Coming from the right, the beam stops at the right face of the blocker in column 12, x
        // 13.
        Assert.Equal(Points(15.5f, 8.5f, 13f, 8.5f), Play.Laser());

        Play.Tap(12, 8);
        // The top-down slider with stepValue 1 moves from row 8 to row 7 and clears the row, so
        // the beam runs on to the wall in column 2 and stops at x 3.
        Assert.Equal(Play.Cell(12, 7), (Vector2)GameObject.Find("Slider").transform.position);
        Assert.Equal(Points(15.5f, 8.5f, 3f, 8.5f), Play.Laser());
    }

    [Fact]
    public void ASlidingBlockerTurnsAtBothEndsAndRefusesATakenPoint()
    {
        Play.Board(() =>
        {
            Scenes.Board(15, 8, Vector3.left);
            Light_Blocker slider = Scenes.Slider<Light_Blocker>("Slider", 5, 5);
            slider.stepValue = 1;
            slider.scrapeClip = Scenes.Clip("Scrape", .3f);
        });
        Transform slider = GameObject.Find("Slider").transform;

        // Each tap moves one step: from 5 to the end at 6, back through 5 to the other end at 4,
        // and back to 5, heading for 6 again.
        int[] path = { 5, 6, 5, 4, 5 };
        for (int i = 1; i < path.Length; i++)
        {
            Play.Tap(path[i - 1], 5);
            Assert.Equal(Play.Cell(path[i], 5), (Vector2)slider.position);
        }
        // With the stone on 6, the next step is refused: the slider stays on 5 and an Exclaim
        // clone is spawned.
        Scenes.Piece("Stone", 6, 5, "Blockers");
        Play.Tap(5, 5);
        Assert.Equal(Play.Cell(5, 5), (Vector2)slider.position);
        Assert.NotNull(GameObject.Find("Exclaim(Clone)"));
    }

    static void CartBoard()
    {
        Play.Board(() =>
        {
            Scenes.Board(15, 5, Vector3.left);
            Movable_Object cart = Scenes.Slider<Movable_Object>("Cart", 8, 5);
            cart.topDown = true;
            cart.stepValue = 1;
            cart.scrapeClip = Scenes.Clip("Scrape", .3f);
            Scenes.Wall("Wall", 2, 5);
        });
    }

    [Fact]
    public void SwipingABlockerUpMovesItOneStepAndRecasts()
    {
        CartBoard();
        Assert.Equal(Points(15.5f, 5.5f, 9f, 5.5f), Play.Laser());

        // A swipe two cells up still moves the cart a single step, to row 6, out of the beam's
        // row, so the beam reaches the wall and stops at x 3.
        Play.Drag(8, 5, 8, 7);
        Assert.Equal(Play.Cell(8, 6), (Vector2)GameObject.Find("Cart").transform.position);
        Assert.Equal(Points(15.5f, 5.5f, 3f, 5.5f), Play.Laser());
    }

    [Fact]
    public void ASwipedBlockerRefusesToPassItsEndsOrEnterATakenPoint()
    {
        CartBoard();
        Transform cart = GameObject.Find("Cart").transform;
        Play.Drag(8, 5, 8, 7);
        Play.Wait(.5);

        // Row 6 is the upper end, so a further swipe up leaves the cart there and spawns an
        // Exclaim clone.
        Play.Drag(8, 6, 8, 8);
        Assert.Equal(Play.Cell(8, 6), (Vector2)cart.position);
        Assert.NotNull(GameObject.Find("Exclaim(Clone)"));
        Play.Wait(.5);

        Scenes.Piece("Stone", 8, 5, "Blockers");
        Play.Drag(8, 6, 8, 4);
        Assert.Equal(Play.Cell(8, 6), (Vector2)cart.position);
        Assert.NotNull(GameObject.Find("Exclaim(Clone)"));
    }

    [Fact]
    public void ABombInTheBeamRemovesTheWallsWithinOneUnitThenItself()
    {
        Level_Controller levelController = null;
        Play.Board(() =>
        {
            levelController = Scenes.Board(15, 5, Vector3.left);
            // The bomb sits in the beam's row; Near is one cell to its left, Corner one cell
            // diagonally away, and Far two cells to its left.
            Scenes.Bomb("Bomb", 5, 5, "Bombs", levelController);
            Scenes.Wall("Near", 4, 5);
            Scenes.Wall("Corner", 6, 6);
            Scenes.Wall("Far", 3, 5);
        });
        // As soon as the board is built, the bomb's Animator has Explode set, its first child is
        // inactive, and the walls in its neighbouring cells, diagonal included, are gone.
        Assert.True(Play.Find<Animator>("Bomb").GetBool("Explode"));
        Assert.False(GameObject.Find("Bomb").transform.GetChild(0).gameObject.activeSelf);
        Assert.Null(GameObject.Find("Near"));
        Assert.Null(GameObject.Find("Corner"));

        Play.Wait(1);
        Assert.Null(GameObject.Find("Bomb"));
        Assert.NotNull(GameObject.Find("Far"));
        // After a second the bomb is gone too, and Far, left in place, stops the beam at its right
        // face, x 4.
        Assert.Equal(Points(15.5f, 5.5f, 4f, 5.5f), Play.Laser());
    }

    [Fact]
    public void Level1IsWonByPlayAndTheLastCoreEndsIt()
    {
        Play.Game(4);
        Play.Tap(12, 8);
        Play.Wait(1.5);
        Play.Tap(3, 2);
        Play.Drag(6, 2, 6, 4);
        Play.Drag(9, 0, 11, 2);
        Play.Wait(1.5);
        Play.Drag(13, 0, 14, 2);
        // The last core lowers numCores to 0 at once, but the menu's EndAnim is set only three
        // seconds later, and by then the laser's start alpha is below 1.
        Assert.Equal(0, Play.Find<Level_Controller>("LevelController").numCores);
        Assert.False(Play.Find<Animator>("Menu").GetBool("EndAnim"));

        Play.Wait(3);
        Assert.True(Play.Find<Animator>("Menu").GetBool("EndAnim"));
        Assert.True(Play.Find<LineRenderer>("Laser").startColor.a < 1);
    }

    /// <summary>
    /// Puts the Last core at column 4 in the beam's row and, when cores is 2, a First core at
    /// column 10 that the beam meets first; the Aside mirror at (10, 0) is off the beam's row.
    /// </summary>
    static void CoreBoard(int cores)
    {
        Play.Board(() =>
        {
            Level_Controller levelController = Scenes.Board(15, 5, Vector3.left);
            levelController.numCores = cores;
            Scenes.Core("Last", 4, 5, levelController);
            if (cores == 2)
                Scenes.Core("First", 10, 5, levelController);
            Scenes.Mirror("Aside", 10, 0, 1, false);
        });
    }

    [Fact]
    public void WithTwoCoresTheLevelEndsOnlyAtTheSecond()
    {
        CoreBoard(2);
        // By 1.5 seconds the first core is destroyed, yet the level goes on until the second one
        // finishes.
        Play.Wait(1.5);
        Assert.Null(GameObject.Find("First"));
        Assert.False(Play.Find<Animator>("Menu").GetBool("EndAnim"));

        Play.Wait(3);
        Assert.True(Play.Find<Animator>("Menu").GetBool("EndAnim"));
    }

    [Fact]
    public void ARecastDuringTheCoresExplosionStillEndsTheLevel()
    {
        CoreBoard(1);
        Play.Wait(.2);
        // The tap at 0.2 seconds recasts the beam while the core is still exploding, and the level
        // must still reach numCores 0 and end.
        Play.Tap(10, 0);
        Play.Wait(3);
        Assert.Equal(0, Play.Find<Level_Controller>("LevelController").numCores);
        Assert.True(Play.Find<Animator>("Menu").GetBool("EndAnim"));
    }
}
