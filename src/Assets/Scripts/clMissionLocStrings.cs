/// <summary>
/// Each array holds eleven slots in one fixed language order: English, two Portuguese slots with
/// identical text, Spanish, French, German, Italian, Russian, Japanese, Simplified Chinese and
/// Traditional Chinese. A single index therefore selects the same language in every array. Adding a
/// language means adding a slot to every array, including the empty ones, or that index runs past
/// the end of the shorter arrays. Mission counts such as "3" or "1500" are written into each
/// translation, so changing a target means editing all eleven strings.
/// </summary>
public class clMissionLocStrings 
{
    #region MISSIONSCREEN
    public static string[] cMSTR_MISSION_DAILY_CHALLENGE =                 { "DAILY CHALLENGE",                     "DESAFIO DIÁRIO",                  "DESAFIO DIÁRIO",                  "DESAFÍO DIARIO",                      "DÉFI DU JOUR",                         "TÄGLICHE HERAUSFORDERUNG",                "SFIDA GIORNALIERA",                    "ДНЕВНОЕ ЗАДАНИЕ",                "デイリーチャレンジ",               "每日挑战",                 "每日挑戰" };
    /// <summary>
    /// This is the text placed before the day number. In the last three slots it is the ordinal
    /// prefix 第, which needs the matching suffix from cMSTR_MISSION_DAY_SUFFIX.
    /// </summary>
    public static string[] cMSTR_MISSION_DAY =                             { "Day",                                 "Dia",                             "Dia",                             "Día",                                 "Jour",                                 "Tag",                                     "Giorno",                               "День",                           "第",                           "第",                       "第" };
    /// <summary>
    /// This is indexed in step with cMSTR_MISSION_DAY. Only the Japanese and Chinese slots hold
    /// text, so with day 3 their labels read 第3日 and 第3天, while the other languages show just the
    /// prefix and the number.
    /// </summary>
    public static string[] cMSTR_MISSION_DAY_SUFFIX =                      { "",                                    "",                                "",                                "",                                    "",                                     "",                                        "",                                     "",                               "日",                           "天",                       "天" };

    public static string[] cMSTR_MISSION_COMPLETED =                       { "Challenge completed!",                "Missão Cumprida!",                "Missão Cumprida!",                "¡Desafío completado!",                "Défi terminé !",                       "Herausforderung abgeschlossen!",          "Sfida completata!",                    "Задание выполнено!",             "チャレンジ完了！",                   "挑战完成！",                 "挑戰完成！" };
    public static string[] cMSTR_LOCKED =                                  { "Locked",                              "Bloqueado",                       "Bloqueado",                       "Bloqueado",                           "Verrouiller",                          "Gesperrt",                                "Bloccata",                             "Закрыто",                        "ロック中",                             "未解锁",                                  "上鎖中" };
    /// <summary>
    /// In the last slot this is a prefix, and the remaining time has to be followed by that slot's
    /// text from cMSTR_UNLOCKS_IN_SUFFIX, as in 於 … 解鎖.
    /// </summary>
    public static string[] cMSTR_UNLOCKS_IN =                              { "Unlocks in",                          "Desbloqueia em",                  "Desbloqueia em",                  "Se desbloquea en",                    "Sera déverrouillé dans",               "Wird freigeschaltet in",                  "Si sblocca tra",                       "Откровется через",               "アンロックまで",                             "解锁倒计时",               "於" };
    /// <summary>
    /// This is indexed in step with cMSTR_UNLOCKS_IN. Only the last slot has text; every other
    /// language puts nothing after the time.
    /// </summary>
    public static string[] cMSTR_UNLOCKS_IN_SUFFIX =                       { "",                                    "",                                "",                                "",                                    "",                                     "",                                        "",                                     "",                               "",                             "",                       "解鎖" };
    public static string[] cMSTR_SKIP =                                    { "skip",                                "passar",                          "passar",                          "omitir",                              "passer",                               "Überspringen",                            "salta",                                "пропустить",                     "スキップ",                             "跳过",                 "跳過" };
    /// <summary>
    /// Most slots contain a "\n" that splits the label over two lines. The Japanese and Chinese
    /// slots have no break and show as a single line.
    /// </summary>
    public static string[] cMSTR_NEW_DAILY_CHALLENGE =                     { "New\nDaily Challenge",                "Novo\nDesafio Diário",            "Novo\nDesafio Diário",            "Nuevo\nDesafío Diario",               "Nouveau\nDéfi du Jour",                "Neu\nTägliche Herausforderung",           "Novità\nSfida Giornaliera",            "Новое\nДневное задание",         "デイリーチャレンジ",               "新每日挑战",           "新每日挑戰" };
    #endregion

    #region MISSIONS
    //Play Game 3 Times
    public static string[] cMSTR_PLAY_3_TIMES =                            { "play 3 times",                        "Joga 3 vezes",                    "Joga 3 vezes",                    "juega 3 veces",                       "jouer 3 fois",                         "spiele 3 mal",                            "gioca 3 volte",                        "сыграть 3 раз",                  "3回プレイする",                        "玩3次",                    "玩3次遊戲" };


    // Land in the mud 2 times
    public static string[] cMSTR_END_MUD_2_TIMES =                         { "land in mud 2 times",                 "aterra na lama 2 vezes",          "aterra na lama 2 vezes",          "aterriza en lodo 2 veces",            "atterrir dans la boue 2 fois",         "land 2 mal im schlamm",                   "atterra nel fango 2 volte",            "приземлиться в грязи 2 раз",     "泥の中に2回着地する",                  "着陆在泥地中2次",          "在泥濘中著陸2次" };

    //Level Up 3 Times
    public static string[] cMSTR_LEVEL_UP_3_TIMES =                         { "level up 3 times",                    "Upgrade 3 vezes",                 "Upgrade 3 vezes",                 "sube de nivel 3 veces",               "niveau supérieur 3 fois",              "erreiche 3 mal einen neuen level",        "sali di livello 3 volte",              "повысить уровень 3 раз",         "3回レベルアップする",                  "升级3次",                  "升級3次" };

    //Skip 6 times in 1 game
    public static string[] cMSTR_STONE_SKIP_6_TIMES_1_GAME =               { "skip 6 times in 1 game",              "ressalta 6 vezes num jogo",       "ressalta 6 vezes num jogo",       "salta 6 veces en 1 juego",            "rebondir 6 fois en 1 partie",          "Überspringe 6 mal in 1 spiel",            "salta 6 volte in una partita",         "добиться 6 отскоков в 1 игре",   "1ゲーム中に6回スキップする",           "1局游戏中跳过6次",          "在6次遊戲中跳過1次" };

    //No hit obstacle 2 games
    public static string[] cMSTR_NO_HIT_OBSTACLE_2_GAMES =                 { "throw 2 times without hitting any obstacle",                   "atira 2 vezes sem acertar em nada",    "atira 2 vezes sem acertar em nada",    "lanza 2 veces sin golpear ningún obstáculo",          "lancer 2 fois sans toucher un obstacle",                      "wirf 2 Mal, ohne ein hindernis zu treffen",            "lancia 2 volte senza colpire ostacoli",            "бросить 2 раз и не попасть ни в одно препятствие", "障害物をヒットせずに2回投げる",         "投掷2次均未击中任何障碍物", "丟擲2次且從未擊中障礙物" };

    //beat your high score 1 TIME();
    public static string[] cMSTR_BEAT_HIGHSCORE_1_TIMES =                  { "beat your highscore",                 "bate a tua pontução",             "bate a tua pontução",             "supera tu mayor puntuación",          "battez votre meilleur score",          "schlage deine highscore",                 "supera il tuo record",                 "побить свой рекорд",             "自分のハイスコアを1回破る",                "超越自己的最高分1次",                "破記錄1次" };

    //Perfect throw 1 time
    public static string[] cMSTR_PERFECT_THROW_1_TIMES =                   { "perfect throw",                       "lança perfeitamente",             "lança perfeitamente",             "haz lanzamientos perfectos",          "lancer parfait",                       "schaffe einen perfekten wurf",            "lancia perfettamente 1 volte",         "бросить идеально 1 раз",         "パーフェクトスローを1回決める",                "完美投掷1次",              "完美丟擲1次" };
    //Score 1500
    public static string[] cMSTR_SCORE_OVER_1500 =                         { "score over 1500",                     "pontua acima de 1500",            "pontua acima de 1500",            "logra más de 1500 puntos",            "score supérieur à 1500",               "erreiche mehr als 1500",                  "ottieni un punteggio superiore a 1500", "превысить счет 1500",            "1500を超えたポイントをスコアする",                 "得分超过1500",          "分數超過1500" };

    //Hit fridge (5);
    public static string[] cMSTR_HIT_OBSTALCE_FRIDGE =                     { "hit a fridge",                        "acerta no frigorifico",            "acerta no frigorifico",           "golpea a un refrigerador",            "toucher un frigo",                     "triff einen kühlschrank",                 "colpisci un frigorifero",              "попасть в холодильник",          "冷蔵庫をヒットする",                 "击中冰箱",  "擊中冰箱" };
    // Hit 2 Pink Flamingos
    public static string[] cMSTR_HIT_OBSTALCE_FLAMINGO_2_TIMES =           { "hit a pink flamingo 2 times",         "acerta no flamingo 2 vezes",      "acerta no flamingo 2 vezes",      "golpea a un flamenco 2 veces",         "toucher un flamant rose 2 fois",        "triff 2 mal einen flamingo",          "colpisci un fenicottero 2 volte",      "попасть во фламинго 2 раз",      "フラミンゴを2回ヒットする",           "击中火烈鸟2次",            "擊中紅鶴2次" };

    /// <summary>
    /// It keeps the same eleven slots as every other array, so it can be read with the shared
    /// language index without going out of range.
    /// </summary>
    public static string[] cMSTR_XXX =                                     {string.Empty,                            string.Empty,                      string.Empty,                      string.Empty,                          string.Empty,                           string.Empty,                              string.Empty,                           string.Empty,                   string.Empty,                   string.Empty , string.Empty};
    #endregion
}
