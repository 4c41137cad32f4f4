public class clLocStrings
{
    #region CURRENCY
    // PREFIX + amount + SUFFIX  ->  "$1,200"
    public static string[] cLST_CURRENCY_PREFIX =                            { "$",                          "",                          "$",                          "",                            "",                           "",                          "",                          "",                            "$",                          "$",                    "$" };
    public static string[] cLST_CURRENCY_SUFFIX =                            { "",                           " $",                        "",                           " $",                          " $",                         " $",                        " $",                        " $",                          "",                           "",                     "" };
    #endregion

    #region UPGRADE TABS
    // Tab titles
    public static string[] cLST_STRENGTH =                                   { "Strength",                   "Força",                     "Força",                      "Fuerza",                      "Force",                      "Stärke",                    "Forza",                     "Сила",                        "パワー",                     "力量",                 "力量" };
    public static string[] cLST_SPEED =                                      { "Speed",                      "Velocidade",                "Velocidade",                 "Velocidad",                   "Vitesse",                    "Tempo",                     "Velocità",                  "Скорость",                    "スピード",                   "速度",                 "速度" };
    public static string[] cLST_SKIPPING =                                   { "Skipping",                   "Ressaltos",                 "Ricochetes",                 "Rebotes",                     "Ricochets",                  "Hüpfer",                    "Rimbalzi",                  "Отскоки",                     "水切り",                     "打水漂",               "打水漂" };
    public static string[] cLST_OFFLINE =                                    { "Offline",                    "Offline",                   "Offline",                    "Sin conexión",                "Hors ligne",                 "Offline",                   "Offline",                   "Офлайн",                      "オフライン",                 "离线",                 "離線" };

    // THROW + " " + pct + HARDER  ->  "Throw 10% harder"
    public static string[] cLST_THROW =                                      { "Throw",                      "Lança",                     "Arremesse",                  "Lanza un",                    "Lancez",                     "Wirf",                      "Lancia",                    "Бросай на",                   "投げる力",                   "投掷力度提升",         "投擲力度提升" };
    public static string[] cLST_HARDER =                                     { "% harder",                   "% mais forte",              "% mais forte",               "% más fuerte",                "% plus fort",                "% stärker",                 "% più forte",               "% сильнее",                   "%アップ",                    "%",                    "%" };
    // STONES_GO + " " + pct + FASTER  ->  "Stones go 10% faster"
    public static string[] cLST_STONES_GO =                                  { "Stones go",                  "As pedras vão",             "As pedras vão",              "Las piedras van un",          "Les pierres vont",           "Steine fliegen",            "Le pietre vanno",           "Камни летят на",              "石のスピード",               "石头速度提升",         "石頭速度提升" };
    public static string[] cLST_FASTER =                                     { "% faster",                   "% mais rápido",             "% mais rápido",              "% más rápido",                "% plus vite",                "% schneller",               "% più veloci",              "% быстрее",                   "%アップ",                    "%",                    "%" };
    // STONES_SKIP + " " + pct + MORE  ->  "Stones skip 10% more"
    public static string[] cLST_STONES_SKIP =                                { "Stones skip",                "As pedras ressaltam",       "As pedras quicam",           "Las piedras rebotan un",      "Les pierres ricochent",      "Steine hüpfen",             "Le pietre rimbalzano",      "Камни отскакивают на",        "水切り回数",                 "打水漂次数提升",       "打水漂次數提升" };
    public static string[] cLST_MORE =                                       { "% more",                     "% mais vezes",              "% mais vezes",               "% más",                       "% de plus",                  "% öfter",                   "% in più",                  "% больше",                    "%アップ",                    "%",                    "%" };
    // EARNING + " " + amount + " " + PER_HOUR  ->  "Earning $120 per hour"
    public static string[] cLST_EARNING =                                    { "Earning",                    "A ganhar",                  "Ganhando",                   "Ganando",                     "Gain de",                    "Du verdienst",              "Guadagni",                  "Доход",                       "1時間ごとに",                "收益",                 "收益" };
    public static string[] cLST_PER_HOUR =                                   { "per hour",                   "por hora",                  "por hora",                   "por hora",                    "par heure",                  "pro Stunde",                "all'ora",                   "в час",                       "獲得",                       "/小时",                "/小時" };

    // LV + " " + level  ->  "Lv 1"; MAX replaces it at max level
    public static string[] cLST_LV =                                         { "Lv",                         "Nív.",                      "Nv.",                        "Nv.",                         "Niv.",                       "Stufe",                     "Liv.",                      "Ур.",                         "Lv",                         "等级",                 "等級" };
    public static string[] cLST_MAX =                                        { "MAX",                        "MÁX",                       "MÁX",                        "MÁX",                         "MAX",                        "MAX",                       "MAX",                       "МАКС",                        "MAX",                        "满级",                 "滿級" };
    // UPGRADE_FOR + " " + cost + UPGRADE_FOR_SUFFIX  ->  "Upgrade for $200"
    public static string[] cLST_UPGRADE_FOR =                                { "Upgrade for",                "Melhorar por",              "Melhorar por",               "Mejorar por",                 "Améliorer pour",             "Verbessern für",            "Migliora per",              "Улучшить за",                 "強化費用",                   "花费",                 "花費" };
    public static string[] cLST_UPGRADE_FOR_SUFFIX =                         { "",                           "",                          "",                           "",                            "",                           "",                          "",                          "",                            "",                           "升级",                 "升級" };
    public static string[] cLST_FREE_UPGRADE =                               { "Free upgrade",               "Melhorar grátis",           "Melhorar grátis",            "Mejorar gratis",              "Améliorer gratuitement",     "Kostenlos verbessern",      "Migliora gratis",           "Улучшить бесплатно",          "無料で強化",                 "免费升级",             "免費升級" };
    #endregion

    #region TOP BAR
    // REACH + " " + target [+ TO_UNLOCK_A_NEW_ITEM]  ->  "Reach 500 to unlock a new item"
    public static string[] cLST_REACH =                                      { "Reach",                      "Alcança",                   "Alcance",                    "Alcanza",                     "Atteignez",                  "Erreiche",                  "Raggiungi",                 "Достигни отметки",            "目標",                       "达到",                 "達到" };
    public static string[] cLST_TO_UNLOCK_A_NEW_ITEM =                       { " to unlock a new item",      " para desbloquear um novo objeto", " para desbloquear um novo item", " para desbloquear un nuevo objeto", " pour débloquer un nouvel objet", ", um einen neuen Gegenstand freizuschalten", " per sbloccare un nuovo oggetto", ", чтобы открыть новый предмет", "で新アイテム解放",           "，解锁新物品",         "，解鎖新物品" };
    // Floating text when the best distance is beaten
    public static string[] cLST_NEW_BEST =                                   { "New best!",                  "Novo recorde!",             "Novo recorde!",              "¡Nuevo récord!",              "Nouveau record !",           "Neuer Rekord!",             "Nuovo record!",             "Новый рекорд!",               "新記録！",                   "新纪录！",             "新紀錄！" };
    #endregion

    #region POPUPS
    // New stone unlocked
    public static string[] cLST_NEW_ITEM_UNLOCKED =                          { "New item unlocked!",         "Novo objeto desbloqueado!", "Novo item desbloqueado!",    "¡Nuevo objeto desbloqueado!", "Nouvel objet débloqué !",    "Neuer Gegenstand freigeschaltet!", "Nuovo oggetto sbloccato!",  "Новый предмет открыт!",       "新アイテム解放！",           "新物品已解锁！",       "新物品已解鎖！" };
    // End of run
    public static string[] cLST_YOU_EARNED_T =                               { "You earned",                 "Ganhaste",                  "Você ganhou",                "Has ganado",                  "Vous avez gagné",            "Dein Gewinn",               "Hai guadagnato",            "Заработано",                  "獲得しました",               "你获得了",             "你獲得了" };
    public static string[] cLST_THIS_RUN =                                   { "this run",                   "nesta partida",             "nesta partida",              "en esta partida",             "pendant cette partie",       "in dieser Runde",           "in questa partita",         "за эту игру",                 "今回のプレイ",               "本局收益",             "本局收益" };
    // Offline earnings
    public static string[] cLST_YOU_EARNED_W =                               { "You earned",                 "Ganhaste",                  "Você ganhou",                "Has ganado",                  "Vous avez gagné",            "Dein Gewinn",               "Hai guadagnato",            "Заработано",                  "獲得しました",               "你获得了",             "你獲得了" };
    public static string[] cLST_WHILE_OFFLINE =                              { "while offline",              "enquanto estavas offline",  "enquanto estava offline",    "mientras no estabas",         "pendant votre absence",      "während du offline warst",  "mentre eri offline",        "пока тебя не было",           "オフライン中",               "离线收益",             "離線收益" };
    public static string[] cLST_COLLECT =                                    { "Collect",                    "Recolher",                  "Coletar",                    "Recoger",                     "Récupérer",                  "Einsammeln",                "Raccogli",                  "Собрать",                     "受け取る",                   "领取",                 "領取" };
    #endregion

    #region SHOP
    public static string[] cLST_SUB_SHOP_BTN_NO_ADS =                        { "No Ads",                     "Sem anúncios",              "Sem anúncios",               "Sin anuncios",                "Sans pub",                   "Keine Werbung",             "Senza pubblicità",          "Без рекламы",                 "広告なし",                   "去除广告",             "去除廣告" };
    #endregion

    #region GAME OVER
    public static string[] cLST_SUB_GAME_OVER_DESC_SCORE =                   { "Score",                      "Pontuação",                 "Pontuação",                  "Puntuación",                  "Score",                      "Punkte",                    "Punteggio",                 "Счёт",                        "スコア",                     "得分",                 "得分" };
    public static string[] cLST_SUB_GAME_OVER_DESC_BEST =                    { "Best",                       "Recorde",                   "Recorde",                    "Récord",                      "Record",                     "Rekord",                    "Record",                    "Рекорд",                      "ベスト",                     "最佳",                 "最佳" };
    #endregion

    #region TUTORIAL
    public static string[] cLST_TAP =                                        { "Tap to throw",               "Toca para lançar",          "Toque para arremessar",      "Toca para lanzar",            "Touchez pour lancer",        "Tippen zum Werfen",         "Tocca per lanciare",        "Нажми, чтобы бросить",        "タップして投げる",           "点击投掷",             "點擊投擲" };
    public static string[] cLST_UPGRADE =                                    { "Upgrade your stone",         "Melhora a tua pedra",       "Melhore sua pedra",          "Mejora tu piedra",            "Améliorez votre pierre",     "Verbessere deinen Stein",   "Migliora la tua pietra",    "Улучши свой камень",          "石を強化しよう",             "升级你的石头",         "升級你的石頭" };
    public static string[] cLST_STEER =                                      { "Swipe to steer",             "Desliza para guiar",        "Deslize para guiar",         "Desliza para dirigir",        "Glissez pour diriger",       "Wischen zum Lenken",        "Scorri per dirigere",       "Проведи, чтобы направить",    "スワイプで操作",             "滑动控制方向",         "滑動控制方向" };
    #endregion

    #region DEBUG
    // Language label
    public static string[] cLST_COUNTRY =                                    { "EN",                         "PT",                        "BR",                         "ES",                          "FR",                         "DE",                        "IT",                        "RU",                          "JP",                         "CN",                   "TW" };
    #endregion

    #region GENERIC POPUPS
    public static string[] cLST_POPUP_BTN_OK =                               { "OK",                         "OK",                        "OK",                         "Aceptar",                     "OK",                         "OK",                        "OK",                        "ОК",                          "OK",                         "确定",                 "確定" };

    public static string[] cLST_POPUP_TITLE_ERROR =                          { "Error",                      "Erro",                      "Erro",                       "Error",                       "Erreur",                     "Fehler",                    "Errore",                    "Ошибка",                      "エラー",                     "错误",                 "錯誤" };
    public static string[] cLST_POPUP_TITLE_ALERT =                          { "Alert",                      "Alerta",                    "Alerta",                     "Alerta",                      "Alerte",                     "Hinweis",                   "Avviso",                    "Внимание",                    "お知らせ",                   "提示",                 "提示" };
    public static string[] cLST_POPUP_TITLE_CONGRATULATIONS =                { "Congratulations!",           "Parabéns!",                 "Parabéns!",                  "¡Enhorabuena!",               "Félicitations !",            "Glückwunsch!",              "Congratulazioni!",          "Поздравляем!",                "おめでとう！",               "恭喜！",               "恭喜！" };
    public static string[] cLST_POPUP_TITLE_PLEASE_WAIT =                    { "Please wait",                "Aguarda",                   "Aguarde",                    "Espera",                      "Veuillez patienter",         "Bitte warten",              "Attendere",                 "Подождите",                   "お待ちください",             "请稍候",               "請稍候" };

    public static string[] cLST_POPUP_MSG_NO_INTERNET =                      { "No internet connection",     "Sem ligação à Internet",    "Sem conexão com a internet", "Sin conexión a Internet",     "Pas de connexion Internet",  "Keine Internetverbindung",  "Nessuna connessione a Internet", "Нет подключения к интернету", "インターネットに接続されていません", "无网络连接",           "無網路連線" };
    public static string[] cLST_POPUP_MSG_PLEASE_WAIT =                      { "Please wait...",             "Por favor, aguarda...",     "Por favor, aguarde...",      "Por favor, espera...",        "Veuillez patienter...",      "Bitte warten...",           "Attendere prego...",        "Пожалуйста, подождите...",    "しばらくお待ちください...",  "请稍候...",            "請稍候..." };
    public static string[] cLST_POPUP_MSG_CONNECTING_TO_THE_STORE =          { "Connecting to the store...", "A ligar à loja...",         "Conectando à loja...",       "Conectando con la tienda...", "Connexion à la boutique...", "Verbinde mit dem Store...", "Connessione allo store...", "Подключение к магазину...",   "ストアに接続中...",          "正在连接商店...",      "正在連線至商店..." };
    public static string[] cLST_POPUP_MSG_TRANSACTION_FAILED =               { "Transaction failed.\nPlease try again.", "A transação falhou.\nTenta novamente.", "A transação falhou.\nTente novamente.", "La transacción ha fallado.\nInténtalo de nuevo.", "La transaction a échoué.\nVeuillez réessayer.", "Transaktion fehlgeschlagen.\nBitte versuche es erneut.", "Transazione non riuscita.\nRiprova.", "Транзакция не удалась.\nПопробуйте ещё раз.", "購入に失敗しました。\nもう一度お試しください。", "交易失败。\n请重试。", "交易失敗。\n請再試一次。" };
    public static string[] cLST_POPUP_MSG_TRANSACTIONS_HAVE_BEEN_RESTORED =  { "Your purchases have\nbeen restored.", "As tuas compras foram\nrestauradas.", "Suas compras foram\nrestauradas.", "Tus compras se han\nrestaurado.", "Vos achats ont été\nrestaurés.", "Deine Käufe wurden\nwiederhergestellt.", "I tuoi acquisti sono\nstati ripristinati.", "Ваши покупки\nвосстановлены.", "購入履歴を\n復元しました。", "购买项目已恢复。",     "購買項目已還原。" };
    #endregion
}
