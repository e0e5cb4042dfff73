/*
 * Holds the English text for the game's screens and messages in a string-keyed dictionary and
 * hands entries out by key. Awake builds the whole table with one Add per entry. The entries are
 * grouped by screen: nickname, tutorials, shop, roulette, Facebook, rankings and achievements.
 * GetText, the override of the LocalizeInterface lookup, then only reads from that table. The
 * dictionary field is the only state the two share, so Awake must have run before any GetText
 * call. Some entries carry composite format items such as {0}, {1} or {0:0.0} for the caller to
 * fill in, and a key absent from the table yields null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// English implementation of LocalizeInterface. Because GetText is declared overridable in the base
/// class, code holding a LocalizeInterface reference reaches these strings through that call
/// without naming this type.
/// </summary>
public class LocalizeTextEn : LocalizeInterface
{
    //영어로 번역
    public Dictionary<string, string> m_LocalStringList;

    /// <summary>
    /// Fills the table in one pass with one Add per entry. The order of the calls does not affect
    /// lookups; the blank lines and group comments only sort the list by screen.
    /// </summary>
    void Awake()
    {
        // A fresh dictionary is made on each run of Awake, so the Adds below never meet keys left
        // from an earlier fill. Without this assignment the first Add would throw
        // NullReferenceException.
        m_LocalStringList = new Dictionary<string, string>();

        //systemBox
        m_LocalStringList.Add("SYSTEMBOX_NOTICE", "Notification");
        // Dictionary.Add throws ArgumentException when the key is already present. That stops
        // Awake at that line and leaves every later entry missing, so GetText returns null for all
        // of them. A new key must therefore be unique across the whole method, not only within its
        // group.
        m_LocalStringList.Add("SYSTEMBOX_ERROR", "Error");

        //Nickname
        m_LocalStringList.Add("NICKNAME_MAIN_TEXT_1", "Please generate your nickname and your country.");
        // These values are plain text with no format items, so callers can show them as returned.
        // The nickname limits named in the error strings below (more than 2 letters, at most 12)
        // are wording only; nothing in this class checks a nickname against them.
        m_LocalStringList.Add("NICKNAME_MAIN_TEXT_2", "The initial nickname and country can not be changed");
        m_LocalStringList.Add("NICKNAME_TEXT_1", "Please create your nickname.");
        m_LocalStringList.Add("NICKNAME_TEXT_2", "You can not use special characters or word spacing.");
        m_LocalStringList.Add("NICKNAME_ERROR_1", "Create with more than 2 letters");
        m_LocalStringList.Add("NICKNAME_ERROR_2", "Your name is already in use");
        m_LocalStringList.Add("NICKNAME_ERROR_3", "This form can not be used.");
        m_LocalStringList.Add("NICKNAME_ERROR_4", "Your name can not be more than 12 letters.");

        //tutorial
        //control
        m_LocalStringList.Add("INGAME_TUTORIAL_CONTROL_1", "Character will fly when screen is touched.");
        // Entries 3 to 5 are single nouns naming obstacles, while 1 and 2 are full sentences.
        m_LocalStringList.Add("INGAME_TUTORIAL_CONTROL_2", "Avoid the obstacles.");
        m_LocalStringList.Add("INGAME_TUTORIAL_CONTROL_3", "Cloud");
        m_LocalStringList.Add("INGAME_TUTORIAL_CONTROL_4", "Bird");
        m_LocalStringList.Add("INGAME_TUTORIAL_CONTROL_5", "Cactus");

        //item
        m_LocalStringList.Add("INGAME_TUTORIAL_ITEM_1", "Sppeared items");
        m_LocalStringList.Add("INGAME_TUTORIAL_ITEM_2", "Will fill the energy of dandelion.");
        m_LocalStringList.Add("INGAME_TUTORIAL_ITEM_3", "Will draw surrounding coins.");
        m_LocalStringList.Add("INGAME_TUTORIAL_ITEM_4", "Gained coins will be doubled.");

        //randombox
        m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_1", "Random box");
        // Values are returned exactly as stored, spacing and punctuation included, as in
        // Touch.Touch.Touch; nothing trims or normalizes them on the way out.
        m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_2", "Booster");
        m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_3", "Shield");
        m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_4", "Touch.Touch.Touch");
        m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_5", "Light as a feather so I can fly.");
        m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_6", "Jump and jump again!!");
        m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_7", "Up. Drag down");
        m_LocalStringList.Add("INGAME_TUTORIAL_RANDOMBOX_8", "Touch. Teleport using magic");

        //feber
        m_LocalStringList.Add("INGAME_TUTORIAL_FEVERTIME_1", "Item in fevertime");
        m_LocalStringList.Add("INGAME_TUTORIAL_FEVERTIME_2", "Fever mode will launch when all the musical notes are gained.");

        //tutorial end
        m_LocalStringList.Add("INGAME_TUTORIAL_END1", "Thank you for your effort. You will be rewarded due to your completion of tutorial. Check the various skins and items from the store. You can proceed tutorial from the option menu.");
        // The reward count is literal text inside the string, not a formatted value. A change to
        // the real tutorial reward needs a matching hand edit here.
        m_LocalStringList.Add("INGAME_TUTORIAL_END2", "5 Rewards");

        //ingame
        m_LocalStringList.Add("INGAME_BONUSSTAGE_TOUCH", "Touch any box you want.");

        //gameover
        m_LocalStringList.Add("INGAME_GAMEOVER_DISTANCE", "Your record");
        // Labels for the game-over summary; each is a bare caption with no value formatted into
        // it.
        m_LocalStringList.Add("INGAME_GAMEOVER_COIN", "Coin");
        m_LocalStringList.Add("INGAME_GAMEOVER_SCORE", "Total score");

        //rank
        m_LocalStringList.Add("RANK_B_RANKING", "Your best score rank from last week");
        m_LocalStringList.Add("RANK_T_RANKING", "Your rank from the total score");
        m_LocalStringList.Add("RANK_REWARD", "Reward");
        // The crystal amounts 30, 20, 10 and 3 are written into the text itself. Any change to the
        // rank rewards needs matching edits to these four strings.
        m_LocalStringList.Add("RANK_REWARD_1", "You earned 30 crystals.");
        m_LocalStringList.Add("RANK_REWARD_2", "You earned 20 crystals.");
        m_LocalStringList.Add("RANK_REWARD_3", "You earned 10 crystals.");
        m_LocalStringList.Add("RANK_REWARD_4", "You earned 3 crystals.");

        //myInfo
        m_LocalStringList.Add("MYINFO_T_PLAYED", "Total number of players");
        // Each entry is only a caption; the numbers shown beside it are not part of this table.
        m_LocalStringList.Add("MYINFO_T_POINT", "Total points");
        m_LocalStringList.Add("MYINFO_T_DISTANCE", "Total distance");
        m_LocalStringList.Add("MYINFO_T_COIM", "Total earned coins");
        m_LocalStringList.Add("MYINFO_B_POINT", "Best point");
        m_LocalStringList.Add("MYINFO_B_DISTANCE", "Best distance");
        m_LocalStringList.Add("MYINFO_W_POINT", "This week point");
        m_LocalStringList.Add("MYINFO_W_DISTANCE", "This week distance");
        m_LocalStringList.Add("MYINFO_B_COIM", "Best coin");
        m_LocalStringList.Add("MYINFO_MESSAGE", "Message");
        m_LocalStringList.Add("MYINFO_MESSAGE_1", "Your message");
        // The limit of 10 letters appears both here and in MYINFO_MESSAGE_ERROR_2. The two are
        // separate entries, so they must be edited together to stay consistent.
        m_LocalStringList.Add("MYINFO_MESSAGE_2", "Please leave your comments(less than 10 letters and can not use special characters)");
        m_LocalStringList.Add("MYINFO_MESSAGE_ERROR_1", "This form can not be used.");
        m_LocalStringList.Add("MYINFO_MESSAGE_ERROR_2", "Can not make with more than 10 letters");

        //shop
        //tutorial
        m_LocalStringList.Add("SHOP_TUTORIAL_1", "You can change character species. Each species has different movements.");
        // Shop tutorial entries are complete sentences, numbered 1 to 4, with no format items.
        m_LocalStringList.Add("SHOP_TUTORIAL_2", "You can change character,face,body,accessory,dandelion. Character's ability will change.");
        m_LocalStringList.Add("SHOP_TUTORIAL_3", "Buy items for better records.");
        m_LocalStringList.Add("SHOP_TUTORIAL_4", "Need gold and jewels? You can buy it from here.");
        //item
        m_LocalStringList.Add("SHOP_ITEM_1", "Booster 1500m");
        // The distances 1500m and 3000m are literal text, repeated in SHOP_ITEM_1_INFO and
        // SHOP_ITEM_2_INFO below, so the pairs must change together.
        m_LocalStringList.Add("SHOP_ITEM_2", "Booster 3000m");
        m_LocalStringList.Add("SHOP_ITEM_3", "Revive");
        m_LocalStringList.Add("SHOP_ITEM_4", "Slow down time");
        m_LocalStringList.Add("SHOP_ITEM_5", "Protective coat");
        //item info
        m_LocalStringList.Add("SHOP_ITEM_1_INFO", "It will fly 1500m distance by choosing at start.");
        m_LocalStringList.Add("SHOP_ITEM_2_INFO", "It will fly 3000m distance by choosing at start.");
        m_LocalStringList.Add("SHOP_ITEM_3_INFO", "Player will revive when selected.");
        m_LocalStringList.Add("SHOP_ITEM_4_INFO", "Play speed will slow down at critical moment.");
        m_LocalStringList.Add("SHOP_ITEM_5_INFO", "A Shield will be created to protect the player");
        //ability		
        m_LocalStringList.Add("SHOP_ABILITY_1_SPEED", "Speed");
        // The ability labels carry their index in the key itself (1 to 7), so a caller building
        // keys from a number must also know the suffix after it, such as _SPEED or _ENERGY_MAX.
        m_LocalStringList.Add("SHOP_ABILITY_2_WEIGHT", "Weight");
        m_LocalStringList.Add("SHOP_ABILITY_3_ENERGY_DEC", "Efficiency");
        m_LocalStringList.Add("SHOP_ABILITY_4_ENERGY_ADD", "Charge");
        m_LocalStringList.Add("SHOP_ABILITY_5_ENERGY_CRASH", "Defense");
        m_LocalStringList.Add("SHOP_ABILITY_6_ENERGY_MAX", "Max energy up");
        m_LocalStringList.Add("SHOP_ABILITY_7_ENERGY_EXP", "Exp increase");
        // The purchase prompts are numbered P2 to P5; the table has no SHOP_BUY_P1, so GetText
        // returns null for that key.
        m_LocalStringList.Add("SHOP_BUY_P2", "Do you want an elephant taking lots of energy with its tusk?");
        m_LocalStringList.Add("SHOP_BUY_P3", "Do you want a bear who takes double money in an instant?");
        m_LocalStringList.Add("SHOP_BUY_P4", "Do you want a deer who flies using minimum energy?");
        m_LocalStringList.Add("SHOP_BUY_P5", "Do you want a rabbit who chases the money to the end?");

        //buy
        m_LocalStringList.Add("SHOP_BUY", "Do you want to purchase?");
        m_LocalStringList.Add("SHOP_BUY_CHECK", "Confirmation of purchase");
        m_LocalStringList.Add("SHOP_BUY_Error", "Please purchase in order.");
        m_LocalStringList.Add("SHOP_BUY_INFO_MAGNET1", "The magnet will maintain for ___seconds");
        m_LocalStringList.Add("SHOP_BUY_INFO_MAGNET2", "Maintaining time for magnet will increase as much as ____seconds");
        m_LocalStringList.Add("SHOP_BUY_INFO_2COIN1", "Coin X2 will maintain during ____seconds");
        m_LocalStringList.Add("SHOP_BUY_INFO_2COIN2", "Maintaining time for coin X2 will increase as much as ___seconds");
        m_LocalStringList.Add("SHOP_BUY_INFO_SHIELD", "Shield");
        // The 5% in these two strings is literal text and does not come from any value.
        m_LocalStringList.Add("SHOP_BUY_INFO_ENERGY_DEC", "5% of dandelion's energy consumption efficiency will increase");
        m_LocalStringList.Add("SHOP_BUY_INFO_ENERGY_ADD", "5% of dandelion's energy charging amount will increase");
        //error
        m_LocalStringList.Add("SHOP_BUY_ERROR_COIN", "Shortage in coins. Would you like to purchase?");
        // Error prompts for a shortage of each currency; both end with a purchase question.
        m_LocalStringList.Add("SHOP_BUY_ERROR_GEM1", "Shortage in jewels. Would you like to purchase?");

        //cash
        m_LocalStringList.Add("SHOP_CASH_COIN_1", "Would you like to purchase 30 crystals for $0.99?");
        // Each offer's crystal count and dollar price is literal text, from 30 crystals for $0.99
        // up to 400 for $9.99. Nothing here computes or converts a price, so a store price change
        // requires editing these strings.
        m_LocalStringList.Add("SHOP_CASH_COIN_2", "Would you like to purchase 70 crystals for $1.99?");
        m_LocalStringList.Add("SHOP_CASH_COIN_3", "Would you like to purchase 110 crystals for $2.99?");
        m_LocalStringList.Add("SHOP_CASH_COIN_4", "Would you like to purchase 230 crystals for $5.99?");
        m_LocalStringList.Add("SHOP_CASH_COIN_5", "Would you like to purchase 400 crystals for $9.99?");

        //provide
        m_LocalStringList.Add("SHOP_PROVIDE_GEM", "Jewels are provided. Check from the store.");
        m_LocalStringList.Add("SHOP_PROVIDE_COIN", "Coin is provided. Check from the store.");

        //item
        m_LocalStringList.Add("ITEM_NAME_01", "Item time up");
        // Item names 01 to 07 share their two-digit suffix with the ITEM_DESC entries below, so a
        // caller can build both keys from one number.
        m_LocalStringList.Add("ITEM_NAME_02", "Energy up");
        m_LocalStringList.Add("ITEM_NAME_03", "Score up");
        m_LocalStringList.Add("ITEM_NAME_04", "Booster");
        m_LocalStringList.Add("ITEM_NAME_05", "Shield");
        m_LocalStringList.Add("ITEM_NAME_06", "Bomb");
        m_LocalStringList.Add("ITEM_NAME_07", "Revival");

        // {0} is filled by the caller. For example, formatting this entry with 5 gives "Duration
        // time 5 seconds will increase when items are acquired." Entries 04 to 07 have no format
        // item and come out unchanged when formatted.
        m_LocalStringList.Add("ITEM_DESC_01", "Duration time {0} seconds will increase when items are acquired.");
        // The value ends with a space after {0}, and that space stays part of the returned text.
        m_LocalStringList.Add("ITEM_DESC_02", "Character's maximum energy will increase {0} ");
        m_LocalStringList.Add("ITEM_DESC_03", "Additional score {0} will increase when coin is acquired.");
        m_LocalStringList.Add("ITEM_DESC_04", "Automatic use upon entering the game. Rapid movement to 1000m.");
        m_LocalStringList.Add("ITEM_DESC_05", "Automatic use upon entering the game. 2 shield for every attack.");
        m_LocalStringList.Add("ITEM_DESC_06", "Direct use during the game. Every obstacles can be destroyed upon use.");
        m_LocalStringList.Add("ITEM_DESC_07", "Direct use during the game. Character will revive when it's energy is below 0");

        // {0:0.0} prints the value with exactly one decimal, and the % sign sits outside the
        // braces, so the number is not scaled. Formatting with 12.34 gives "12.3%", and with 7
        // gives "7.0%"; a value of 0.05 would show as "0.1%", not 5%.
        m_LocalStringList.Add("CHARACTER_OPTION_01", "Player's experience will increase by {0:0.0}%");
        m_LocalStringList.Add("CHARACTER_OPTION_02", "Maximum energy will increase by {0:0.0}%");
        m_LocalStringList.Add("CHARACTER_OPTION_03", "Defense will increase by {0:0.0}%");
        m_LocalStringList.Add("CHARACTER_OPTION_04", "Energy efficiency will increase by {0:0.0}%");
        m_LocalStringList.Add("CHARACTER_OPTION_05", "Item duration will increase by {0:0.0}%");


        //roulette
        //system
        m_LocalStringList.Add("SYSTEM_ROULETTE_GOLD_01", "Would you like to turn the gold roulette?");
        // Roulette prompts; only SYSTEM_ROULETTE_03 takes a value.
        m_LocalStringList.Add("SYSTEM_ROULETTE_CASH_01", "Choose the character and skin");
        m_LocalStringList.Add("SYSTEM_ROULETTE_CASH_02", "Choose");
        m_LocalStringList.Add("SYSTEM_ROULETTE_CASH_03", "Would you like to turn the crystal roulette?");
        m_LocalStringList.Add("SYSTEM_ROULETTE_01", "Do you really want to turn the roulette?");
        m_LocalStringList.Add("SYSTEM_ROULETTE_02", "Item acquired.");
        // Formatting with an item name as {0} fills it into the sentence, for example "You have
        // acquired Magnet".
        m_LocalStringList.Add("SYSTEM_ROULETTE_03", "You have acquired {0}");
        m_LocalStringList.Add("SYSTEM_ROULETTE_04", "Check the acquired items in store.");
        // Each \n escape becomes a line break in the stored text, and \n\n leaves an empty line
        // between the gold and crystal roulette descriptions.
        m_LocalStringList.Add("SYSTEM_ROULETTE_NOTICE", "Gold Roulette\nItem, B,Cskin, you can obtain Crystals.\n\nCrystal Roulette\nA,B skin, crystal you Can obtain.\n certain amount of gold will be refunded if you obtain aquired skin.");

        //tutorial
        m_LocalStringList.Add("TUTORIAL_TITLE_01", "Are you new to finding wind?\nLet me introduce the game shortly.\nPlease press the info button at the bottom.");
        // The \n escapes split this value into four lines, one per point about rankings.
        m_LocalStringList.Add("TUTORIAL_TITLE_02", "World Ranking : Able to see the records from all around the world.\nFriend's ranking : Able to see the records of your facebook friends.\nGo ahead and challenge! There will be lots of rewards for players in high rank.\nRanking will be initialized every week so be persistent on your challenge.");
        m_LocalStringList.Add("TUTORIAL_TITLE_03", "You can check your game playing records, also please leave any comments in your speech balloon.");
        m_LocalStringList.Add("TUTORIAL_TITLE_04", "You can purchase the skin item that players can wear and dress up your own character. ");
        m_LocalStringList.Add("TUTORIAL_TITLE_05", "You can send a heart to your facebook friends and also request one.");
        m_LocalStringList.Add("TUTORIAL_TITLE_06", "This is where you can purchase the items before the game starts.");
        m_LocalStringList.Add("TUTORIAL_TITLE_07", "Information button is available on every screen.\nYou can check the information of correspondant screen when you click.");
        m_LocalStringList.Add("TUTORIAL_TITLE_08", "Upgrades will apply the ability permanently.");
        m_LocalStringList.Add("TUTORIAL_TITLE_09", "Items will be used automatically when you purchase them. Purchase if you want the higher record.");
        m_LocalStringList.Add("TUTORIAL_TITLE_10", "You have completed the basic tutorial to proceed the game. \nNow let's learn how to play the game.");

        // In-game tutorial steps are numbered 01 to 26 in display wording; several contain \n line
        // breaks inside one entry.
        m_LocalStringList.Add("TUTORIAL_INGAME_01", "The character will fly to the sky when you touch the screen.");
        m_LocalStringList.Add("TUTORIAL_INGAME_02", "Avoid the obstacles seen at the bottom.");
        m_LocalStringList.Add("TUTORIAL_INGAME_03", "At a dangerous moment, you can eliminate the obstacles by using the bombs.\nTouch the botton for bombs or you can drag the screen anywhere to use.\nYou can only use one in a game so be cautious when you use it.");
        m_LocalStringList.Add("TUTORIAL_INGAME_04", "Life will decrease gradually while the game is in progress.\nLife will decrease more when its hit by the obstacles, so be careful.");
        m_LocalStringList.Add("TUTORIAL_INGAME_05", "The following items will appear in the game.");

        // Entries 06 and 07 are short labels, while 08 to 12 are full effect sentences.
        m_LocalStringList.Add("TUTORIAL_INGAME_06", "Coinx2");
        m_LocalStringList.Add("TUTORIAL_INGAME_07", "Coinx3");
        m_LocalStringList.Add("TUTORIAL_INGAME_08", "It will recover your life a lot.");
        m_LocalStringList.Add("TUTORIAL_INGAME_09", "It will recover your life.");
        m_LocalStringList.Add("TUTORIAL_INGAME_10", "It will draw the coins and items.");
        m_LocalStringList.Add("TUTORIAL_INGAME_11", "It will decrease the shock receiving into half.");
        m_LocalStringList.Add("TUTORIAL_INGAME_12", "It will double the amount of coins acquired.");

        // Entry 13 says one of five characters is picked in fever mode; entries 14 to 18 each
        // describe one set of controls, five in all.
        m_LocalStringList.Add("TUTORIAL_INGAME_13", "Fever mode will launch when all the musical notes are gained!\nDuring the fever mode, a character out of five will be selected and controls will change as well.");
        m_LocalStringList.Add("TUTORIAL_INGAME_14", "The character is heavy, you have to touch frequently.");
        m_LocalStringList.Add("TUTORIAL_INGAME_15", "The character will move down when you touch the screen.");
        m_LocalStringList.Add("TUTORIAL_INGAME_16", "A jump and double jump is possible when you touch the screen.");
        m_LocalStringList.Add("TUTORIAL_INGAME_17", "Drag while screen is touched.");
        m_LocalStringList.Add("TUTORIAL_INGAME_18", "It will teleport to appointed spot when you touch the sceeen.");

        // Entry 19 introduces the list, and entries 20 to 25 are the six random box results it
        // refers to.
        m_LocalStringList.Add("TUTORIAL_INGAME_19", "One of the items below will launch for the random box.");
        m_LocalStringList.Add("TUTORIAL_INGAME_20", "Mini booster");
        m_LocalStringList.Add("TUTORIAL_INGAME_21", "Life up(large)");
        m_LocalStringList.Add("TUTORIAL_INGAME_22", "Life up(small)");
        m_LocalStringList.Add("TUTORIAL_INGAME_23", "Magnet");
        m_LocalStringList.Add("TUTORIAL_INGAME_24", "Helmet");
        m_LocalStringList.Add("TUTORIAL_INGAME_25", "Double coin");

        // The last tutorial step; like the others it is one value whose \n escapes make separate
        // lines.
        m_LocalStringList.Add("TUTORIAL_INGAME_26", "Thank you for your effort!\nYou have finished all the tutorials.\nYou can always proceed tutorial again from the option menu.\nNow let's go for the original game.");

        //game info
        m_LocalStringList.Add("INFO_TITLE_01", "World Ranking : Able to see the records from all around the world.\nFriend's ranking : Able to see the records of your facebook friends.\nGo ahead and challenge! There will be lots of rewards for players in high rank.\nRanking will be initialized every week, so be persistent on your challenge.");
        m_LocalStringList.Add("INFO_TITLE_02", "Game starts here!");
        m_LocalStringList.Add("INFO_TITLE_03", "You can choose game item purchase and characters.");
        m_LocalStringList.Add("INFO_TITLE_04", "Send hearts to your friends and request one for you.");
        m_LocalStringList.Add("INFO_TITLE_05", "Each Character has its own characteristics.\nYou can always choose a character that fits you. ");
        m_LocalStringList.Add("INFO_TITLE_06", "Do you want to test your fortune?\nPick various items from the roulette.");
        m_LocalStringList.Add("INFO_TITLE_07", "Upgrades will apply the ability permanently.\nIt will be nice if you increase it constantly.");
        m_LocalStringList.Add("INFO_TITLE_08", "Item in use will apply automatically when purchased.\nPurchase if you want higher records.");
        // The A, B and C ratings named here are only words in the text; nothing in this class
        // relates them to skin data.
        m_LocalStringList.Add("INFO_TITLE_09", "Every skin has A,B,C ratings.\nThe ability of character will increase with high rated skin.\nIt is a bargain for you to have characters with special personalities!");
        m_LocalStringList.Add("INFO_TITLE_10", "The final ability score equals to the total amount of skin statistics.\nYou can have higher ability statistic if you have more skins.");

        //facebook
        m_LocalStringList.Add("FACEBOOK_MESSAGE_01", "Congratulations! Level {0} accomplished!");
        // Of the Facebook entries only FACEBOOK_MESSAGE_01 takes a value: with 7 it reads
        // "Congratulations! Level 7 accomplished!". The rest are complete sentences.
        m_LocalStringList.Add("FACEBOOK_MESSAGE_02", "Your friend is requesting a heart from you.");
        m_LocalStringList.Add("FACEBOOK_MESSAGE_03", "Your friend sent you a heart. Connect now to check.");
        m_LocalStringList.Add("FACEBOOK_MESSAGE_04", "Let's travel to the world of FindingWind with me.");
        m_LocalStringList.Add("FACEBOOK_MESSAGE_05", "Would you like to log in to your facebook?");
        m_LocalStringList.Add("FACEBOOK_MESSAGE_06", "Would you like to log out from your facebook?");
        m_LocalStringList.Add("FACEBOOK_MESSAGE_07", "Would you like to withdraw from the game? You will loose every data after the withdraw.");
        m_LocalStringList.Add("FACEBOOK_MESSAGE_08", "You can request hearts from your facebook friends.");
        m_LocalStringList.Add("FACEBOOK_MESSAGE_09", "Plase, facebook login.");
        m_LocalStringList.Add("FACEBOOK_MESSAGE_10", "Your friend sent you a heart.");

        // Labels for the option screen's two account actions.
        m_LocalStringList.Add("OPTION_MESSAGE_01", "Log out.");
        m_LocalStringList.Add("OPTION_MESSAGE_02", "Withdrawal.");

        //levelup
        m_LocalStringList.Add("LEVELUP_01", "You will be rewarded due to your level up.");
        // Level-up strings; LEVELUP_02 is a one-word label.
        m_LocalStringList.Add("LEVELUP_02", "Boast");


        //rank
        m_LocalStringList.Add("RANKING_01", "This week world ranking reward ");
        // Both ranking titles end with a space, which is part of the stored value and is returned
        // with it.
        m_LocalStringList.Add("RANKING_02", "This week friend's ranking reward ");
        m_LocalStringList.Add("RANKING_REWARD_01", "Gold ticket");
        m_LocalStringList.Add("RANKING_REWARD_02", "Crystal ticket");

        //cash
        m_LocalStringList.Add("CASH_MESSAGE_01", "Not enough money");
        // Short shortage messages with no format items.
        m_LocalStringList.Add("CASH_MESSAGE_02", "Not enough heart");

        //copyright
        m_LocalStringList.Add("TEXT_COPYRIGHT_01", "Sharing fonts provided by Naver is applied.");

        //day Bonus
        m_LocalStringList.Add("DAY_REWARD_01", "Daily reward");
        // The daily reward strings are a title and a currency label; the amount itself is not part
        // of this text.
        m_LocalStringList.Add("DAY_REWARD_02", "Crystals");

        //achievement
        m_LocalStringList.Add("AM_COUNT_01", "{0} points");
        // Achievements come as triples of AM_NAME, AM_GOAL and AM_DESC sharing a two-digit suffix,
        // plus AM_COUNT_01 above. The GOAL strings take two values, progress then target:
        // formatting AM_GOAL_01 with 350 and 1000 gives "Fly 1000 m in a run. (350/1000)", and
        // AM_COUNT_01 with 25 gives "25 points".
        m_LocalStringList.Add("AM_NAME_01", "Fly 1000 m");
        // If these strings are passed to string.Format, a literal brace added to the text must be
        // written {{ or }}, or the call throws FormatException. A format item such as {2} would
        // also throw when only two values are given.
        m_LocalStringList.Add("AM_GOAL_01", "Fly 1000 m in a run. ({0}/{1})");
        m_LocalStringList.Add("AM_DESC_01", "You flew 1000 m in a run.");
        m_LocalStringList.Add("AM_NAME_02", "Fly 5000 m");
        m_LocalStringList.Add("AM_GOAL_02", "Fly 5000 m in a run. ({0}/{1})");
        m_LocalStringList.Add("AM_DESC_02", "You flew 5000 m in a run.");
        m_LocalStringList.Add("AM_NAME_03", "First game");
        m_LocalStringList.Add("AM_GOAL_03", "Play a game. ({0}/{1})");
        m_LocalStringList.Add("AM_DESC_03", "You played your first game.");
        m_LocalStringList.Add("AM_NAME_04", "10 games");
        m_LocalStringList.Add("AM_GOAL_04", "Play 10 games. ({0}/{1})");
        m_LocalStringList.Add("AM_DESC_04", "You played 10 games.");
        m_LocalStringList.Add("AM_NAME_05", "10000 points");
        // The target score in the wording (10000) is literal; the {1} at the end is whatever
        // target the caller passes, so the two can differ if only one is changed.
        m_LocalStringList.Add("AM_GOAL_05", "Score 10000 in a run. ({0}/{1})");
        m_LocalStringList.Add("AM_DESC_05", "You scored 10000 in a run.");
        m_LocalStringList.Add("AM_NAME_06", "50000 points");
        m_LocalStringList.Add("AM_GOAL_06", "Score 50000 in a run. ({0}/{1})");
        m_LocalStringList.Add("AM_DESC_06", "You scored 50000 in a run.");
        m_LocalStringList.Add("AM_NAME_07", "10 obstacles");
        m_LocalStringList.Add("AM_GOAL_07", "Break 10 obstacles. ({0}/{1})");
        m_LocalStringList.Add("AM_DESC_07", "You broke 10 obstacles.");
        m_LocalStringList.Add("AM_NAME_08", "100 obstacles");
        m_LocalStringList.Add("AM_GOAL_08", "Break 100 obstacles. ({0}/{1})");
        m_LocalStringList.Add("AM_DESC_08", "You broke 100 obstacles.");
        m_LocalStringList.Add("AM_NAME_09", "10 items");
        m_LocalStringList.Add("AM_GOAL_09", "Pick up 10 items. ({0}/{1})");
        m_LocalStringList.Add("AM_DESC_09", "You picked up 10 items.");
        m_LocalStringList.Add("AM_NAME_10", "100 items");
        m_LocalStringList.Add("AM_GOAL_10", "Pick up 100 items. ({0}/{1})");
        m_LocalStringList.Add("AM_DESC_10", "You picked up 100 items.");
        m_LocalStringList.Add("AM_NAME_11", "A heart for a friend");
        m_LocalStringList.Add("AM_GOAL_11", "Send a heart to a friend. ({0}/{1})");
        // A new achievement needs all three keys with the next suffix; any of the three left out
        // makes GetText return null for it.
        m_LocalStringList.Add("AM_DESC_11", "You sent a heart to a friend.");
        m_LocalStringList.Add("AM_NAME_12", "Hearts for 3 friends");
        m_LocalStringList.Add("AM_GOAL_12", "Send hearts to 3 friends. ({0}/{1})");
        m_LocalStringList.Add("AM_DESC_12", "You sent hearts to 3 friends.");

    }

    /// <summary>
    /// Looks up the English text for a key. It returns null, not an exception, when the key is
    /// absent, so callers must handle a null result.
    /// </summary>
    public override string GetText(string key)

    {
        // ContainsKey throws ArgumentNullException for a null key. If Awake has not yet assigned
        // the table, this line throws NullReferenceException instead.
        if (m_LocalStringList.ContainsKey(key))
        {
            // The indexer performs a second hash lookup after ContainsKey. It cannot miss here,
            // because nothing between the two calls removes the key.
            return m_LocalStringList[key];
        }
        // An unknown key gives null rather than a KeyNotFoundException, leaving the fallback to
        // the caller. Using the result directly, for example calling a method on it, would throw
        // at that point.
        return null;
    }
}
