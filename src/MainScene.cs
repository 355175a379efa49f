/*
 * Builds the Main scene in code: a camera, one Game object carrying the controllers and their UI
 * labels, an inactive Prefabs holder with every template those controllers are given, and the two
 * heroes placed on the board. Build creates each template through the helpers below and stores it
 * in the controller field that uses it. Make, Label, Pieces, Block, Home and Hero only create
 * objects, add components and fill fields, leaving behaviour to the attached scripts.
 */
using UnityEngine;
using UnityEngine.UI;

// The scene "Main", built in code as Unity would load it.
public static class MainScene
{
    /// <summary>
    /// Pieces works by index into this array. Index 0 is treated as the Saber, 2 as the Assasin, 3
    /// as the Mage and 4 as the tower. A new kind therefore needs a matching letter at the same
    /// position in each side's sprite string.
    /// </summary>
    static readonly string[] kinds = { "Saber", "Archer", "Assasin", "Mage", "ArcherTower" };

    public static void Build()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        // Templates go under this inactive holder, so they stay inactive in the hierarchy; in the
        // tests only their "(Clone)" copies take part.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        GameObject game = new GameObject("Game");
        GameController gameController = game.AddComponent<GameController>();
        game.AddComponent<InfoKeeper>();
        MapController map = game.AddComponent<MapController>();
        SpawnController spawn = game.AddComponent<SpawnController>();
        ResourceController resource = game.AddComponent<ResourceController>();
        BgmController bgm = game.AddComponent<BgmController>();
        // A waitTime of 1 delays the music by one second, which the music test checks just before
        // and just after.
        bgm.bgm = new AudioClip("bgm");
        bgm.waitTime = 1;

        resource.coldGoldText = Label("Cold gold");
        resource.warmGoldText = Label("Warm gold");
        GameObject endPanel = new GameObject("End panel");
        gameController.endPanel = endPanel.AddComponent<Image>();
        gameController.endText = Label("End text");
        // The text is put under the panel before the panel is hidden, so hiding the panel hides
        // the text as well.
        gameController.endText.transform.parent = endPanel.transform;
        endPanel.SetActive(false);

        // Index 0 is the ground, drawn as '.', and index 1 the wall, drawn as '#'.
        map.gridPrefab = new[] { Make("Ground", prefabs.transform, "."), Make("Wall", prefabs.transform, "#") };
        map.mapSplitter = Make("Map splitter", prefabs.transform);

        // A sortingOrder of 2 draws the blast above the pieces, which use 1.
        GameObject blast = Make("Death blast", prefabs.transform, "*", 2);
        blast.AddComponent<ParticleSystem>();
        blast.AddComponent<DeathBlastController>();
        // Cold and warm templates differ only in name, sprite letters (lower case for cold, upper
        // case for warm), blast colour and the sign given to the Assasin.
        spawn.coldPrefab = Pieces("Cold", "saxmt", new Vector3(0, 0, 1), 1, blast, prefabs.transform);
        spawn.warmPrefab = Pieces("Warm", "SAXMT", new Vector3(1, 0, 0), -1, blast, prefabs.transform);
        spawn.coldHomePrefab = Home("Cold Base", "C", prefabs.transform);
        spawn.warmHomePrefab = Home("Warm Base", "W", prefabs.transform);

        // Heroes are built at scene root rather than as templates, so they are active from the
        // start at (4,4) and (11,4).
        Hero("Cold", "1", new Vector3(4, 4), true);
        Hero("Warm", "2", new Vector3(11, 4), false);
    }

    /// <summary>
    /// Builds an active object under parent. Only when a sprite is given does it get a
    /// SpriteRenderer, so holders such as the splitter, canvas and wave stay invisible.
    /// </summary>
    static GameObject Make(string name, Transform parent, string sprite = null, int sortingOrder = 0)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        if (sprite != null)
        {
            SpriteRenderer renderer = made.AddComponent<SpriteRenderer>();
            renderer.sprite = new Sprite(sprite);
            renderer.sortingOrder = sortingOrder;
        }
        return made;
    }

    static Text Label(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    /// <summary>
    /// Returns one template per kind, in the same order. Each takes the one-letter sprite at its
    /// index, so i=2 in "saxmt" gives "x". Each also takes its kind name as tag and gets a Slider
    /// nested in a Canvas child.
    /// </summary>
    static GameObject[] Pieces(string side, string sprites, Vector3 blastColor, int blueOrRed, GameObject blast, Transform prefabs)
    {
        GameObject[] pieces = new GameObject[kinds.Length];
        for (int i = 0; i < kinds.Length; i++)
        {
            GameObject piece = pieces[i] = Make(side + " " + kinds[i], prefabs, sprites.Substring(i, 1), 1);
            piece.tag = kinds[i];
            piece.AddComponent<Rigidbody2D>();
            piece.AddComponent<HPManager>();
            ChessController chess = piece.AddComponent<ChessController>();
            // The tower at index 4 reuses "archer_attack". Other kinds lower-case their name, so
            // "Assasin" gives "assasin_attack".
            chess.attackSound = new AudioClip((i == 4 ? "archer" : kinds[i].ToLower()) + "_attack");
            chess.deathBlastPrefab = blast;
            chess.deathBlastColor = blastColor;
            chess.isTower = i == 4;
            // The Canvas is created before any other child, so it is child 0 and the Assasin's
            // first block becomes child 1, which a test reads by index.
            piece.AddComponent<slider_manager>().slider = Make("Slider", Make("Canvas", piece.transform).transform).AddComponent<Slider>();
            if (i == 0)
            {
                piece.AddComponent<SaberController>();
                piece.AddComponent<TrailRenderer>();
                piece.AddComponent<Spawn_saber>();
            }
            else if (i == 2)
            {
                AssasinAttack attack = piece.AddComponent<AssasinAttack>();
                // Pieces receives 1 for cold and -1 for warm.
                attack.blue_or_red = blueOrRed;
                attack.child_block_1 = Block(piece);
                attack.child_block_2 = Block(piece);
                attack.child_block_3 = Block(piece);
            }
            else if (i == 3)
            {
                piece.AddComponent<MageAttack>().child = Make("wave", piece.transform);
            }
            else
            {
                // This branch is reached for index 1, the Archer, and index 4, the ArcherTower, so
                // the tower shares the archer's beam.
                GameObject beam = Make("beam", piece.transform);
                beam.AddComponent<LineRenderer>();
                piece.AddComponent<ArcherController>().beam = beam;
            }
        }
        return pieces;
    }

    static GameObject Block(GameObject piece)
    {
        // Make gets no sprite here, so the block has a MeshRenderer and no SpriteRenderer.
        GameObject block = Make("block", piece.transform);
        block.AddComponent<MeshRenderer>();
        block.AddComponent<Assasin_block_sorting>();
        return block;
    }

    static GameObject Home(string name, string sprite, Transform prefabs)
    {
        GameObject home = Make(name, prefabs, sprite, 1);
        // Bases carry the "Base" tag instead of a kind tag. Their Slider hangs directly under the
        // base, with no Canvas.
        home.tag = "Base";
        home.AddComponent<HPManager>();
        home.AddComponent<BaseController>();
        home.AddComponent<slider_manager>().slider = Make("Slider", home.transform).AddComponent<Slider>();
        return home;
    }

    static void Hero(string side, string sprite, Vector3 position, bool isCold)
    {
        // A null parent puts the hero at scene root. Order 3 draws it above pieces, and its board
        // at 4 draws above the hero.
        GameObject hero = Make(side + " Hero", null, sprite, 3);
        hero.transform.position = position;
        hero.AddComponent<Rigidbody2D>();
        GameObject board = Make("board", hero.transform, "o", 4);
        // The board sits one cell above the hero, so for the cold hero it is at (4,5), where the
        // tests read its arrow.
        board.transform.position = position + new Vector3(0, 1);
        board.SetActive(false);

        HeroController controller = hero.AddComponent<HeroController>();
        controller.isCold = isCold;
        controller.boardDisappearTime = 1;
        controller.board = board;
        controller.arrow = Make("arrow", hero.transform);
        controller.boardSpriteRenderer = board.GetComponent<SpriteRenderer>();
        // The sprites run o, ^, >, v, <. In the tests, a left X1 shows '<' and a down Y1 shows
        // 'v'.
        controller.boardSprites = new[] { new Sprite("o"), new Sprite("^"), new Sprite(">"), new Sprite("v"), new Sprite("<") };
        controller.textRectTransform = new GameObject(side + " label").AddComponent<RectTransform>();
        controller.nameText = Label(side + " name");
        controller.hpText = Label(side + " hp");
        controller.dmgText = Label(side + " dmg");
        controller.rangeText = Label(side + " range");
        controller.costText = Label(side + " cost");
    }
}
