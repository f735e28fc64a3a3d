/*
 * Holds the game's UI strings in a static two-level table and returns them by key. The table is
 * looked up by language first and text key second. GetTextValue picks the table from the device's
 * system language on each call and stores that choice in activeLanguage. GetTextValueForLanguage
 * takes the language from its caller and leaves activeLanguage alone. No setup call is needed,
 * because the table is built when the class is first used. Both lookups catch any exception, log
 * its stack trace through Unity's debug log and return an empty string, so a bad key shows as
 * blank text rather than an error.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// The two languages the table is keyed by. Each member needs an entry in _localizedTexts;
/// otherwise every lookup in that language lands in the catch blocks and returns an empty string.
/// </summary>
public enum Language
{
    /// <summary>
    /// ENG is the first member and so has the underlying value 0. That makes it the default of any
    /// uninitialised Language field, including activeLanguage before the first GetTextValue call.
    /// </summary>
    ENG,
    /// <summary>
    /// RUS is chosen only when the device reports Russian as its system language; no other system
    /// language maps to it in GetTextValue.
    /// </summary>
    RUS
}
/// <summary>
/// Has no instance state. All data lives in static fields that are set up once, when the type is
/// first used, so callers use the static methods directly.
/// </summary>
public class Localizator
{
    /// <summary>
    /// Written from the system language on every GetTextValue call, so a value assigned here by
    /// other code lasts only until the next lookup through that method. GetTextValueForLanguage
    /// never reads or writes it. Until the first GetTextValue call it holds ENG, the enum default.
    /// </summary>
    public static Language activeLanguage;

    /// <summary>
    /// Outer key is the language, inner key a dotted text id such as Startscreen.Start. The
    /// collection initializer adds each pair through Add, so a repeated id inside one language
    /// throws while this static field is built, and the type then fails to initialise for every
    /// later use. Ids are compared with the default string comparer, which is ordinal and
    /// case-sensitive, so startscreen.start would not match. An id resolves only in the tables that
    /// contain it. Values come back exactly as written: a backslash-n escape is a line break, the
    /// trailing space of Map.Level is kept, and the XX in AdsWindow.Money is not replaced here.
    /// </summary>
    static Dictionary<Language, Dictionary<string, string>> _localizedTexts = new Dictionary<Language, Dictionary<string, string>>
    {
        // RUSSIAN
        {
            Language.RUS, new Dictionary<string, string>
            {
                {"Startscreen.Start", "Старт"},
                {"Startscreen.Rate", "Оценить"},
                {"Startscreen.Settings", "Настройки"},
                {"Startscreen.MoreGames", "Ещё игры"},
                {"Startscreen.SkinShop", "Раздевалка"},
                {"Startscreen.DailyReward", "Ежедневная награда"},
                {"Startscreen.DailyReward.Opened", "Откроется"},

                {"AdsWindow.Energy", "Мать моя Морковка,\nкак же я устал.\nНадо отдохнуть"},
                {"AdsWindow.Money", "Посмотреть короткое видео чтобы получить XX монет?"},
                
                {"Boosts.BuyBoost", "Купить буст?"},
                {"Boosts.BuyPartner", "Нанять напарника?"},
                {"Boosts.StepBack.Name", "Шаг назад"},
                {"Boosts.Hint.Name", "Подсказка"},
                {"Boosts.Explosion.Name", "Взрыв"},
                {"Boosts.Stun.Name", "Обворожение"},
                {"Boosts.Shift.Name", "Перемещение"},
                {"Boosts.StepBack.Description", "Возвращает на 1 ход назад"},
                {"Boosts.Hint.Description", "Показывает первые три хода"},
                {"Boosts.Explosion.Description", "Уничтожает одну преграду"},
                {"Boosts.Stun.Description", "Противники пропускают 1 ход"},
                {"Boosts.Shift.Description", "Перемещает Кэррота на соседнюю клетку"},

                {"Shop.BuyItem", "Купить этот предмет?"},
                
                {"Rate.RateText", "Как ты оценишь свою игру?"},
                {"Rate.RateText2", "Ваш комментарий важен для нас"},
                {"Rate.Thanks", "Спасибо!"},
                {"Rate.Comment", "Ваш комментарий: "},
                {"Rate.Sent", "Отправить"},
                {"Rate.Next", "Далее"},

                {"Settings.SoundEffects", "Звуковые эффекты"},
                {"Settings.Music", "Музыка"},
                {"Settings.Sound", "Звуки"},
                {"Settings.On", "Вкл"},
                {"Settings.Off", "Выкл"},
                {"Settings.Ok", "ОК"},
                {"Settings.RestorePurchase", "Восстановить покупки"},
                {"Settings.Restored", "Покупки восстановлены"},

                {"Map.Start", "Старт"},
                {"Map.Again", "Ещё раз"},
                {"Map.Partners", "Магазин напарников"},
                {"Map.Level", "Уровень "},
                {"Map.Enter", "Пора найти Пиг Макса. Пойдем."},

                {"Location.City", "Город 'Морква'"},
                {"Location.Bar", "Бар"},
                {"Location.Club", "Клуб"},
                {"Location.Park", "Парк"},
                {"Location.Port", "Порт"},
                {"Location.Police", "Полицеский участок"},
                {"Location.Ambar", "Амбар"},
                {"Location.Street", "Улица"},

                {"Location.Description.City", "Город 'Морква'"},
                {"Location.Description.Bar", "Бар"},
                {"Location.Description.Club", "Клуб"},
                {"Location.Description.Park", "Парк"},
                {"Location.Description.Port", "Порт"},
                {"Location.Description.Police", "Полицеский участок"},
                {"Location.Description.Ambar", "Амбар"},
                {"Location.Description.Street", "Улица"},

                {"Location.Description.1", "Помоги Кэрроту найти Бар"},
                {"Location.Description.2", "Помоги Кэрроту найти Информатора в Баре"},
                {"Location.Description.3", "Помоги Кэрроту найти Амбар"},
                {"Location.Description.4", "Помоги Кэрроту собрать улики"},
                {"Location.Description.5", "Помоги Кэрроту найти Информатора в Баре"},
                {"Location.Description.6", "Помоги Кэрроту найти информацию о Пиг Максе"},
                {"Location.Description.7", "Помоги Кэрроту добраться до Клуба"},
                {"Location.Description.8", "Помоги Кэрроту найти Информатора в Клубе"},
                {"Location.Description.9", "Помоги Кэрроту добраться до Парка"},
                {"Location.Description.10", "Помоги Кэрроту схватить Пиг Макса"},

                {"Shop.NoAds", "Отключение рекламы"},
                {"Shop.Begginer", "Пакет Новичка"},
                {"Shop.Sheriff", "Пакет Шерифа"},
                {"Shop.Mayor", "Пакет Мэра"},
                {"Shop.Action", "Акция Кэррота"},
                {"Shop.VIP", "VIP мутация"},
                {"Shop.Buy", "Купить"},
                {"Shop.UniqueSkin", "Уникальный скин"},
                {"Shop.EndlessEnergy", "Бесконечная энергия"},
                {"Shop.Contains", "Содержит"},
                {"Shop.Choosen", "Выбран"},
                {"Shop.Choose", "Выбрать"},
                {"Shop.FirstEnterInfo.SkinsIAP", "Здесь можно изменить внешний вид персонажа и купить разные полезные вещи"},
                {"Shop.FirstEnterInfo.Partners", "В магазине ты можешь выбрать себе напарника.\nКаждый напарник имеет свои уникальные способности.\nСпособности можно использовать, когда напарник появляется на уровне"},

                {"LoseWindow.Lose", "Вы проиграли"},
                {"LoseWindow.No", "Нет, спасибо"},
                {"LoseWindow.Cotinue", "Продолжить"},
                {"LoseWindow.Map", "Карта"},

                {"CongratWindow.Win", "Вы выиграли"},
                {"CongratWindow.Collect", "Вы собрали"},
                {"CongratWindow.Next", "Далее"},
                {"CongratWindow.Police", "Участок"},
                {"CongratWindow.Map", "Карта"},

                {"PauseWindow.Pause", "Пауза"},
                {"PauseWindow.Restart", "Ещё раз"},
                {"PauseWindow.Continue", "Продолжить"},

                {"Dialogs.1.1", "Здравствуй, Мэрри!"},
                {"Dialogs.1.2", "Кэррот, что тебе опять надо?"},
                {"Dialogs.1.3", "Ты знаешь зачем я здесь, мне нужен Пиг Макс..."},
                {"Dialogs.1.4", "Надеюсь, когда вы встретитесь, ты на нем женишься."},
                {"Dialogs.1.5", "Хватит шуток, говори."},
                {"Dialogs.1.6", "Иди в Амбар, там недавно что-то произошло. Поторопись!"},
                
                {"Dialogs.2.1", "Что это?"},
                {"Dialogs.2.2", "Огурцы-Молодцы, Пиг Макс делает газировку! Это погубит всех. Срочно иди в Порт, Пиг Макс был там. Я буду ждать тебя в Клубе."},
                
                {"Dialogs.3.1", "Кэррот, ты вовремя!"},
                {"Dialogs.3.2", "Я потерял одного друга, не хочу потерять второго."},
                {"Dialogs.3.3", "Может как-нибудь выпьем по чашечке дождевой воды?"},
                {"Dialogs.3.4", "С удовольствием, но сначала скажи, что тут написано?"},
                {"Dialogs.3.5", "\'19.00. Парк. ПМ\'. Сегодня Пиг Макс будет на сделке в Парке. Иди, у тебя мало времени."},

                {"Dialogs.4.1", "Наконец-то я нашел тебя!"},
                {"Dialogs.4.2", "Попробуй поймать меня."},

                {"CarrotsMonolog.1", "Помоги мне найти Пиг Макса и отомстить за друга!"},
                {"CarrotsMonolog.2", "Любая помощь требует платы, эти монетки мне пригодятся."},
                {"CarrotsMonolog.3", "Это поможет нам, если мы зайдем в тупик."},
                {"CarrotsMonolog.4", "Хот-Доги работают на Пиг Макса. Нельзя чтобы он меня поймал или перекрыл дорогу к выходу."},
                {"CarrotsMonolog.5", "В этом Баре часто отдыхает мой старый друг, надо найти его."},
                {"CarrotsMonolog.6", "Кажется она не рада меня видеть, давай поймаем её."},
                {"CarrotsMonolog.7", "Мой новый напарник - от него никакого толку, но он поможет справиться с этим Хот-Догом."},
                {"CarrotsMonolog.8", "Времени мало, давай поторопимся."},
                {"CarrotsMonolog.9", "Тут что-то осталось, надо собрать улики."},
                {"CarrotsMonolog.10", "Пончики? Они всегда были мирными, с ними что-то не так."},
                {"CarrotsMonolog.11", "В записях написана какая-то формула. Надо поговорить с Мэрри."},
                {"CarrotsMonolog.12", "Эти ящики я смогу сдвинуть."},
                {"CarrotsMonolog.13", "Я вижу подозрительную бумажку, надо посмотреть, что в ней написано!"},
                {"CarrotsMonolog.14", "Они схватили Мэрри, надо её освободить."},
                {"CarrotsMonolog.15", "Выпить газировку - плохая идея, но у меня нет выбора. Я ещё пожалею об этом."},
                {"CarrotsMonolog.16", "Какой-то шифр, Мэрри точно знает что здесь написано."},

                {"StoryEnd.Ending", "Антонио Потато жив, Пиг Макс на свободе, Мэрри раскрыла свои чувства... О новых приключениях Кэррота вы узнаете в следующей части игры. "},
                {"StoryEnd.Rating", "Ваша оценка мотивирует нас к созданию продолжения игры. Пожалуйста, оцените игру и напишите свои предложения по её улучшению! Мы будем рады почитать ваши отзывы! "},

                {"Partners.Czukini", "Цуккинин сын Жекич Пополо"},
                {"Partners.Strawberry", "Элен Строубери"},
                {"Partners.Pepper", "Алекс Халапеньо"},
                {"Partners.Broccoly", "Джонни Брокколи"},
                {"Partners.Potato", "Антонио Потато"},

                {"Enemy.HotDog", "Хот-Дог"},
                {"Enemy.Donat", "Пончик"},
                {"Enemy.PigMax", "Пиг Макс"},
                {"Enemy.FrenchFry", "Картошка Фри"},

                {"Informator.Marry", "Информатор Мэрри"},

                {"Complete", "Локация пройдена"},
                {"NoBoost", "Нет способностей"},
                {"NoBoost.Description", "Базовый напарник. Способности отсутствуют"},
                
                {"Swipe", "Свайпай, чтобы передвигаться"},
                {"Hire", "Нанять"},
                {"Item", "Купить"},
                {"Boost", "Буст"},
                {"Buy", "Купить"},
                {"Energy", "Добавить энергию"},
                {"Money", "Деньги"},

                {"PushNotify.Energy", "Я отдохнул! Пойдем поиграем!"},

                {"Yes", "Да"},
                {"No", "Нет"},
                {"Download", "Скачать"},

                {"Collection.Loading", "Короткое видео заружается..."},
                {"Collection.Limit", "Лимит просмотров достигнут"},

                {"PartnerShop.OpenAfter", "Откроется после прохождения 10-го уровня."},
                {"PartnerShop.Locked", "Закрыто"},
                
                {"Free", "Бесплатно"},

                {"Extra.Fall", "Нужно смотреть под ноги. Один неверный шаг и я упаду в яму."},
                {"Extra.Exit", "Нельзя, чтобы хот-доги перекрыли мне дорогу к выходу"},
                {"Extra.PartnerShopAvailable", "Магазин напарников теперь доступен!"},
                {"Extra.Lose.Evidence", "Вы не собрали все улики"},
                {"Extra.Lose.Soda", "Вы не собрали газировку"}
            }
        },
        // ENGLISH
        {
            Language.ENG, new Dictionary<string, string>
            {
                {"Startscreen.Start", "Start"},
                {"Startscreen.Rate", "Rate"},
                {"Startscreen.Settings", "Settings"},
                {"Startscreen.MoreGames", "More Games"},
                {"Startscreen.SkinShop", "Changing room"},
                {"Startscreen.DailyReward", "Daily Reward"},
                {"Startscreen.DailyReward.Opened", "Opened"},

                {"AdsWindow.Energy", "Holy carrot, I'm so tired. I need a rest"},
                {"AdsWindow.Money", "Watch a short video to get XX coins?"},
                
                {"Boosts.BuyBoost", "Buy a boost?"},
                {"Boosts.BuyPartner", "Hire a partner?"},
                {"Boosts.StepBack.Name", "Backstep"},
                {"Boosts.Hint.Name", "Hint"},
                {"Boosts.Explosion.Name", "Blast"},
                {"Boosts.Stun.Name", "Charming"},
                {"Boosts.Shift.Name", "Relocation"},
                {"Boosts.StepBack.Description", "Returns to the previous move"},
                {"Boosts.Hint.Description", "Shows the first three moves"},
                {"Boosts.Explosion.Description", "Destroys one barrier"},
                {"Boosts.Stun.Description", "Enemies skip one move"},
                {"Boosts.Shift.Description", "Moves Carrot to the next cell"},

                {"Shop.BuyItem", "Buy this Item?"},
                
                {"Rate.RateText", "How do you rate your game?"},
                {"Rate.RateText2", "Your comment is important for us"},
                {"Rate.Thanks", "Thank you!"},
                {"Rate.Comment", "Your comment: "},
                {"Rate.Sent", "Sent"},
                {"Rate.Next", "Next"},

                {"Settings.SoundEffects", "Sound effects"},
                {"Settings.Music", "Music"},
                {"Settings.Sound", "Sounds"},
                {"Settings.On", "On"},
                {"Settings.Off", "Off"},
                {"Settings.Ok", "OK"},
                {"Settings.RestorePurchase", "Restore Purchase"},
                {"Settings.Restored", "Restored"},

                {"Map.Start", "Start"},
                {"Map.Again", "Once more"},
                {"Map.Partners", "Partner store"},
                {"Map.Level", "Level "},
                {"Map.Enter", "It's time to find Pig Max. Let's go to."},

                {"Location.City", "Broccolyn"},
                {"Location.Bar", "Bar Shin"},
                {"Location.Club", "Gay Banana Club"},
                {"Location.Park", "Karatay Park"},
                {"Location.Port", "St. Jake Cake port"},
                {"Location.Police", "Broccolyn City Police Department"},
                {"Location.Ambar", "Hay-barn"},
                {"Location.Street", "Lytaeff st."},

                {"Location.Description.City", "Broccolyn"},
                {"Location.Description.Bar", "Bar Shin"},
                {"Location.Description.Club", "Gay Banana Club"},
                {"Location.Description.Park", "Karatay Park"},
                {"Location.Description.Port", "St. Jake Cake port"},
                {"Location.Description.Police", "Broccolyn City Police Department"},
                {"Location.Description.Ambar", "Hay-barn"},
                {"Location.Description.Street", "Lytaeff st."},

                {"Location.Description.1", "Help Carrot to find the Bar"},
                {"Location.Description.2", "Help Carrot to find the Informant in the Bar"},
                {"Location.Description.3", "Help Carrot to find the Hay-barn"},
                {"Location.Description.4", "Help Carrot to collect evidence"},
                {"Location.Description.5", "Help Carrot to find the Informant in the Bar"},
                {"Location.Description.6", "Help Carrot to find information about Pig Max"},
                {"Location.Description.7", "Help Carrot to get to the Club"},
                {"Location.Description.8", "Help Carrot to find the Informant in the Club"},
                {"Location.Description.9", "Help Carrot to get to the Park"},
                {"Location.Description.10", "Help Carrot to catch Pig Max"},

                {"Shop.NoAds", "No ADS"},
                {"Shop.Begginer", "Beginner pack"},
                {"Shop.Sheriff", "Sheriff pack"},
                {"Shop.Mayor", "Mayor pack"},
                {"Shop.Action", "Carrot's action"},
                {"Shop.VIP", "VIP mutation"},
                {"Shop.Buy", "Buy"},
                {"Shop.UniqueSkin", "Unique skin"},
                {"Shop.EndlessEnergy", "Endless energy"},
                {"Shop.Contains", "Contains"},
                {"Shop.Choosen", "Choosen"},
                {"Shop.Choose", "Choose"},
                {"Shop.FirstEnterInfo.SkinsIAP", "Here you can change the appearance of the character and buy many useful things"},
                {"Shop.FirstEnterInfo.Partners", "In the store, you can choose your partner.\nEach partner has unique abilities.\nAbilities can be used when the partner appears at the level"},

                {"LoseWindow.Lose", "You lose"},
                {"LoseWindow.No", "No, thanks"},
                {"LoseWindow.Cotinue", "Continue"},
                {"LoseWindow.Map", "Map"},

                {"CongratWindow.Win", "You win"},
                {"CongratWindow.Collect", "You collected"},
                {"CongratWindow.Next", "Next"},
                {"CongratWindow.Police", "Police station"},
                {"CongratWindow.Map", "Map"},

                {"PauseWindow.Pause", "Pause"},
                {"PauseWindow.Restart", "Restart"},
                {"PauseWindow.Continue", "Continue"},

                {"Dialogs.1.1", "Hi, Merry!"},
                {"Dialogs.1.2", "What do you want again, Carrot?"},
                {"Dialogs.1.3", "You know what I'm here for, I need to find Pig Max..."},
                {"Dialogs.1.4", "I hope when you meet him you'll marry him."},
                {"Dialogs.1.5", "No more 'marry' jokes, Merry, go ahead."},
                {"Dialogs.1.6", "Go to Barn, something happened there recently. Hurry up!"},
                
                {"Dialogs.2.1", "What is it?"},
                {"Dialogs.2.2", "Pickles, Pig Max is making a soda! This will destroy us all. Hurry, go to the Port, Pig Max was there. I'll be waiting for you in the Club."},
                
                {"Dialogs.3.1", "Good timing, Carrot!"},
                {"Dialogs.3.2", "I already lost one friend, I don't want to lose another one."},
                {"Dialogs.3.3", "Let's have a cup of rainwater one day?"},
                {"Dialogs.3.4", "With pleasure, but first tell me, what it says?"},
                {"Dialogs.3.5", "\'19.00. Park. PM.\' Pig Max will be on the deal in the Park today. Go, you have little time."},

                {"Dialogs.4.1", "Finally I've found you!"},
                {"Dialogs.4.2", "Try to catch me."},

                {"CarrotsMonolog.1", "Help me to find Pig Max and to get revenge for my friend!"},
                {"CarrotsMonolog.2", "Every help requires payment, these coins will come in handy."},
                {"CarrotsMonolog.3", "This will help us, if we reach a deadlock."},
                {"CarrotsMonolog.4", "Hot Dogs work for Pig Max. I can't let him catch me or block the road to the exit."},
                {"CarrotsMonolog.5", "My old friend often chills in this Bar, we must find her."},
                {"CarrotsMonolog.6", "It seems she's not happy to see me, let's catch her."},
                {"CarrotsMonolog.7", "My new partner - he is mostly uselss, but he'll help me to handle this Hot Dog."},
                {"CarrotsMonolog.8", "We don't have much time, let's hurry up."},
                {"CarrotsMonolog.9", "Something is left here, I should gather the evidence."},
                {"CarrotsMonolog.10", "Donuts? They always were peaceful, there's something wrong with them."},
                {"CarrotsMonolog.11", "There is some formula written in the notes. I should talk to Merry."},
                {"CarrotsMonolog.12", "I can move these boxes."},
                {"CarrotsMonolog.13", "I see a suspicious note, I should look to see what is written there!"},
                {"CarrotsMonolog.14", "They caught Merry, I have to set her free."},
                {"CarrotsMonolog.15", "Drinking soda is a bad idea, but I have no choice. I will regret this."},
                {"CarrotsMonolog.16", "It's a kind of code, Merry sure knows what is written here."},

                {"StoryEnd.Ending", "Antonio Potato is alive, Pig Max is free, Merry revealed her feelings ... You will learn about the new adventures of Carrot in the next part of the game."},
                {"StoryEnd.Rating", "Your reviews motivate us to create a continuation of the game. Please rate the game and write your suggestions for the improvement! We will be happy to read your feedback!"},

                {"Partners.Czukini", "Son of a peach Jekich"},
                {"Partners.Strawberry", "Helen Strawberry"},
                {"Partners.Pepper", "Alex Jalapeño"},
                {"Partners.Broccoly", "Jonny Broccoli"},
                {"Partners.Potato", "Antonio Potato"},

                {"Enemy.HotDog", "Hot Dog"},
                {"Enemy.Donat", "Donut"},
                {"Enemy.PigMax", "Pig Max"},
                {"Enemy.FrenchFry", "French Fry"},

                {"Informator.Marry", "Merry the Informant"},

                {"Complete", "Location complete"},
                {"NoBoost", "No abilities"},
                {"NoBoost.Description", "Basic partner. Has no abilities"},
                
                {"Swipe", "Swipe to move"},
                {"Hire", "Hire"},
                {"Item", "Buy"},
                {"Boost", "Boost"},
                {"Buy", "Buy"},
                {"Energy", "Add Energy"},
                {"Money", "Money"},

                {"PushNotify.Energy", "I'm rested! Let's play!"},

                {"Yes", "Yes"},
                {"No", "No"},
                {"Download", "Download"},

                {"Collection.Loading", "Short video loading..."},
                {"Collection.Limit", "View limit reached"},

                {"PartnerShop.OpenAfter", "Will open after passing the 10th level."},
                {"PartnerShop.Locked", "Locked"},

                {"Free", "Free"},

                {"Extra.Fall", "I have to be careful. One false step, and I'll fall into a pit."},
                {"Extra.Exit", "I can't let hot-dogs to close the road to the exit"},
                {"Extra.PartnerShopAvailable", "The partners' store is now available!"},
                {"Extra.Lose.Evidence", "You haven't collected all the evidence"},
                {"Extra.Lose.Soda", "You haven't collected soda"}
            }
        }
    };

    /// <summary>
    /// Looks up key in the table for the device's system language. The language is re-read from
    /// Unity's Application.systemLanguage on every call and written to activeLanguage before the
    /// lookup. Example: on a device set to Russian, GetTextValue("Settings.Music") sets
    /// activeLanguage to RUS and returns the Russian entry for Settings.Music. On a device set to
    /// German it falls through to ENG and returns "Music".
    /// </summary>
    public static string GetTextValue(string key)
    {
        // English maps to ENG here. The final else maps every other system language to ENG as
        // well, so this branch and the else give the same result.
        if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.English)
        {
            // Stored in the shared static field before the lookup, so code reading activeLanguage
            // after any GetTextValue call sees the language that call used.
            activeLanguage = Language.ENG;
        }
        else if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Russian)
        {
            // Set in the same way for Russian. The lookup below then reads the table added under
            // Language.RUS, the first one in the initializer.
            activeLanguage = Language.RUS;
        }
        else
        {
            // Fallback for every language other than English and Russian, for example French,
            // German or Unknown: the English table is used.
            activeLanguage = Language.ENG;
        }

        // This is both the starting value and the result on failure. If the lookup below throws,
        // result is never reassigned and the caller gets an empty string rather than null.
        string result = string.Empty;
        // The indexers throw KeyNotFoundException when the language or key is absent, and the
        // inner one throws ArgumentNullException for a null key. The try turns either into an
        // empty result instead of an exception at the caller.
        try
        {
            // Two chained lookups: first the language table, then the text id inside it. Example:
            // with activeLanguage ENG and key "Map.Level", the result is "Level ", trailing space
            // included.
            result = _localizedTexts[activeLanguage][key];
        }
        catch (Exception e)
        {
            // Only the stack trace is written to the log; the exception's message is not. Catching
            // Exception means any failure, not just a missing key, ends here with the empty
            // default.
            UnityEngine.Debug.Log(e.StackTrace.ToString());
        }
        // Returns the looked-up text, or the empty string set above when the lookup failed.
        // LocalizedText writes either one straight into its Text component.
        return result;
    }

    /// <summary>
    /// Same lookup as GetTextValue, but the caller gives the language, so text in a language other
    /// than the device's can be fetched. activeLanguage is neither read nor changed. Example:
    /// GetTextValueForLanguage("Yes", Language.RUS) returns the Russian entry for Yes on any
    /// device.
    /// </summary>
    public static string GetTextValueForLanguage(string key, Language lang)
    {
        // Empty by default, so a failed lookup returns an empty string, as GetTextValue does.
        string result = string.Empty;
        try
        {
            // A Language value outside the two declared members, such as one cast from an int,
            // finds no outer table and throws here. It ends in the catch with an empty result.
            result = _localizedTexts[lang][key];
        }
        catch (Exception e)
        {
            // Logs the stack trace the same way as GetTextValue; the caller still gets no
            // exception.
            UnityEngine.Debug.Log(e.StackTrace.ToString());
        }
        // Unlike GetTextValue, this result does not depend on device settings, so the same key and
        // language give the same text on every device.
        return result;
    }
}
