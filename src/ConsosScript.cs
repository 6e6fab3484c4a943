/*
 * A text-console main menu. Each Return press lowercases the input, echoes it and runs it through
 * a long series of independent checks, so one line can trigger several replies. Commands start or
 * continue the game, quit, show help and controls, and change settings kept in PlayerPrefs.
 * Actions that span frames use flags: starting and exiting share a one-second countdown, changing
 * waits for a key press to rebind a flashlight key, and sounds or music make the next line be read
 * as a volume.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ConsosScript : MonoBehaviour
{
    public InputField InpF;
    public Text Consos;
    public string waythings;
    /// <summary>
    /// The last submitted line, lowercased; the changing branch keeps reading it on later frames
    /// until it clears changing.
    /// </summary>
    private string word;
    /// <summary>
    /// The key chosen while rebinding; it is forced to None during the prompt delay so only a press
    /// made after the prompt is taken.
    /// </summary>
    [SerializeField] private KeyCode SomeKeyCode;
    /// <summary>
    /// starting and exiting both count down the shared timer, so either action waits one second
    /// after its command.
    /// </summary>
    private bool starting = false;
    private bool exiting = false;
    private bool sounds = false;
    private bool music = false;
    /// <summary>
    /// Set by any line containing the set-up word; while true, new lines are not read.
    /// </summary>
    private bool changing = false;
    private float timer = 1;
    /// <summary>
    /// Delay before key listening starts; it is reset to 0.1 after every rebinding attempt so the
    /// next one shows its prompt again.
    /// </summary>
    [SerializeField] private float timer2 = 0.1f;
    private void Start()
    {
        InpF.text = string.Empty;
        Consos.text = string.Empty;
    }
    private void Update()
    {
        // Refocusing every frame keeps keystrokes going into the field after each submit.
        InpF.ActivateInputField();
        Cursor.visible = false;
        // After the start command's countdown, loads the scene with build index 1.
        if (starting)
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                Consos.text = Consos.text + "Запуск...\n";
                SceneManager.LoadScene(1);
            }
        }
        // After the same countdown, quits the application.
        if (exiting)
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                Application.Quit();
            }
        }
        // The pending set-up is chosen by the keyword in the stored line: up or down rebinds a
        // flashlight key, while sound or music only arms the matching volume mode for the next
        // line.
        if (changing)
        {
            if (word.Contains("вверх"))
            {
                // For 0.1 s the prompt replaces the log and no key is read.
                if (timer2 > 0)
                {
                    Consos.text = "Нажмите на клавишу, которая будет отвечать за поворот луча фонарика вверх\n";
                    timer2 -= Time.deltaTime;
                    SomeKeyCode = KeyCode.None;
                }
                else
                {
                    // Scans every KeyCode for one pressed this frame; if several are, the last one
                    // in enum order wins. With none pressed, SomeKeyCode stays None and the scan
                    // repeats next frame.
                    foreach (KeyCode v in Enum.GetValues(typeof(KeyCode)))
                        if (Input.GetKeyDown(v))
                        {
                            SomeKeyCode = v;
                        }
                    if (SomeKeyCode != KeyCode.None)
                    {
                        // Rejects the movement, action, menu, Return and Space keys, plus the key
                        // stored for the down direction, so the two flashlight keys never match.
                        // An unset FonarKeyDown reads as 0, which is KeyCode.None and cannot match
                        // here.
                        if (SomeKeyCode == KeyCode.W || SomeKeyCode == KeyCode.Escape || SomeKeyCode == KeyCode.S || SomeKeyCode == KeyCode.A || SomeKeyCode == KeyCode.D || SomeKeyCode == KeyCode.DownArrow || SomeKeyCode == KeyCode.RightArrow || SomeKeyCode == KeyCode.LeftArrow || SomeKeyCode == KeyCode.UpArrow || SomeKeyCode == KeyCode.F || SomeKeyCode == KeyCode.Return || SomeKeyCode == KeyCode.Space || SomeKeyCode == KeyCode.E || (int)SomeKeyCode == PlayerPrefs.GetInt("FonarKeyDown"))
                        {
                            Consos.text = Consos.text + "Клавиша занята.\n";
                            InpF.text = string.Empty;
                            // Clearing changing here ends the rebinding and lets the next Return
                            // be read again.
                            timer2 = 0.1f;
                            changing = false;
                        }
                        else
                        {
                            // Saved as the enum's integer value; the controls help casts it back
                            // to KeyCode to print its name.
                            PlayerPrefs.SetInt("FonarKeyUp", (int)SomeKeyCode);
                            Consos.text = Consos.text + "Клавиша настроена.\n";
                            InpF.text = string.Empty;
                            timer2 = 0.1f;
                            changing = false;
                        }
                    }
                }
            }
            else
            if (word.Contains("вниз"))
            {
                // Mirrors the up branch for the down key, checking against the stored up key
                // instead.
                if (timer2 > 0)
                {
                    Consos.text = "Нажмите на клавишу, которая будет отвечать за поворот луча фонарика вниз\n";
                    timer2 -= Time.deltaTime;
                    SomeKeyCode = KeyCode.None;
                }
                else
                {
                    foreach (KeyCode v in Enum.GetValues(typeof(KeyCode)))
                        if (Input.GetKeyDown(v))
                        {
                            SomeKeyCode = v;
                        }
                    if (SomeKeyCode != KeyCode.None)
                    {
                        if (SomeKeyCode == KeyCode.W || SomeKeyCode == KeyCode.Escape || SomeKeyCode == KeyCode.S || SomeKeyCode == KeyCode.A || SomeKeyCode == KeyCode.D || SomeKeyCode == KeyCode.DownArrow || SomeKeyCode == KeyCode.RightArrow || SomeKeyCode == KeyCode.LeftArrow || SomeKeyCode == KeyCode.UpArrow || SomeKeyCode == KeyCode.F || SomeKeyCode == KeyCode.Return || SomeKeyCode == KeyCode.Space || SomeKeyCode == KeyCode.E || (int)SomeKeyCode == PlayerPrefs.GetInt("FonarKeyUp"))
                        {
                            Consos.text = Consos.text + "Клавиша занята.\n";
                            InpF.text = string.Empty;
                            timer2 = 0.1f;
                            changing = false;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("FonarKeyDown", (int)SomeKeyCode);
                            Consos.text = Consos.text + "Клавиша настроена.\n";
                            InpF.text = string.Empty;
                            timer2 = 0.1f;
                            changing = false;
                        }
                    }
                }
            }
            else
            if (word.Contains("звук"))
            {
                // The sound help was already printed when the command line was submitted; from
                // here, the next submitted line is parsed as the volume.
                sounds = true;
                changing = false;
            }
            else
            if (word.Contains("музыку"))
            {
                music = true;
                changing = false;
            }
            else
            {
                // Any other set-up word prints a retry message and drops out of set-up mode.
                Consos.text = Consos.text + "Я хз, что ты там написал, попробуй еще раз";
                changing = false;
            }
        }
        // A new line is read only on a Return press and never while a rebinding is pending.
        if (InpF.text != null && Input.GetKeyDown(KeyCode.Return) && !changing)
        {
            // Wipes the log once its preferred height passes 220, before the new echo is added.
            if (Consos.preferredHeight > 220f)
            {
                Consos.text = string.Empty;
            }
            // Checks that use == need the whole line to match, while Contains checks fire on
            // substrings. For example, the set-up line for sounds matches both the sound help
            // below and the set-up command.
            word = InpF.text.ToLower();
            Consos.text = Consos.text + "- " + word + "\n";
            InpF.text = string.Empty;
            // Help replaces the whole log with the command list.
            if (word == "help" || word == "помогите" || word == "помощь" || word == "помоги")
            {
                Consos.text = string.Empty;
                Consos.text = Consos.text + "- " + word + "\n";
                Consos.text = Consos.text + "Добро пожаловать в главное меню игры.\n";
                Consos.text = Consos.text + "начать или start -- начать игру,\n";
                Consos.text = Consos.text + "внимание! сохраненные данные будут утеряны.\n";
                Consos.text = Consos.text + "продолжить или continue -- продолжить игру с нужного уровня,\n";
                Consos.text = Consos.text + "настройка или changing -- вызвать настройки,\n";
                Consos.text = Consos.text + "управление или как играть? -- показать управление игры,\n";
                Consos.text = Consos.text + "выход или exit -- покинуть игру,\n";
            }
            if (word == "настройка" || word == "настройки" || word == "changing")
            {
                Consos.text = string.Empty;
                Consos.text = Consos.text + "- " + word + "\n";
                Consos.text = Consos.text + "Добро пожаловать в настройки игры.\n";
                Consos.text = Consos.text + "настроить вверх -- настроить клавишу, отвечающую за поворот луча фонарика вверх\n";
                Consos.text = Consos.text + "настроить вниз -- настроить клавишу, отвечающую за поворот луча фонарика вниз\n";
                Consos.text = Consos.text + "настроить звуки -- настроить громкость игровых звуков\n";
                Consos.text = Consos.text + "настроить музыку -- настроить громкость игровой музыки\n";
                Consos.text = Consos.text + "выключить/включить пикание - выключить/включить назойливое пикание во время разговора";
            }
            // Substring match, so the sound set-up command shows this too. The stored fraction is
            // shown as a percentage, e.g. 0.5 prints 50.
            if (word.Contains("звук"))
            {
                Consos.text = string.Empty;
                Consos.text = Consos.text + "- " + word + "\n";
                if (PlayerPrefs.HasKey("SoundVolume"))
                {
                    Consos.text = Consos.text + "Громкость звуков на данный момент = " + PlayerPrefs.GetFloat("SoundVolume") * 100 + "\n";
                }
                Consos.text = Consos.text + "громкость = [число] -- установить громкость на [число] (100 - максимум)\n";
            }
            if (word.Contains("музыку"))
            {
                Consos.text = string.Empty;
                Consos.text = Consos.text + "- " + word + "\n";
                if (PlayerPrefs.HasKey("MusicVolume"))
                {
                    Consos.text = Consos.text + "Громкость музыки на данный момент = " + PlayerPrefs.GetFloat("MusicVolume") * 100 + "\n";
                }
                Consos.text = Consos.text + "громкость = [число] -- установить громкость на [число] (100 - максимум)\n";
            }
            // sounds was armed by the changing branch on an earlier frame, so this reads the line
            // after the set-up command. A line without the volume pattern cancels instead.
            if (sounds)
            {
                if (word.Contains("громкость = "))
                {
                    // Reads up to three trailing digits from right to left; subtracting 48 turns
                    // an ASCII digit into its value. For a line ending in 75: 5, then 5 + 7*10 =
                    // 75. A fourth digit sets -1, so 1000 fails. Any result outside 0..100, such
                    // as 250 or -1 when there is no digit, prints the error.
                    char[] chars = word.ToCharArray();
                    int digit = -1;
                    if (char.IsDigit(chars[chars.Length - 1]))
                    {
                        digit = chars[chars.Length - 1] - 48;
                        if (char.IsDigit(chars[chars.Length - 2]))
                        {
                            digit = digit + (chars[chars.Length - 2] - 48) * 10;
                            if (char.IsDigit(chars[chars.Length - 3]))
                            {
                                digit = digit + (chars[chars.Length - 3] - 48) * 100;
                                if (char.IsDigit(chars[chars.Length - 4]))
                                {
                                    digit = -1;
                                }
                            }
                        }
                    }
                    if (digit <= 100 && digit >= 0)
                    {
                        // Stored as a fraction, e.g. 75 becomes 0.75, the form ExitMainRoomScript
                        // assigns straight to AudioSource.volume.
                        PlayerPrefs.SetFloat("SoundVolume", (float)digit / 100);
                        Consos.text = Consos.text + "Звуки настроены.\n";
                    }
                    else
                    {
                        Consos.text = Consos.text + "Произошла ошибка, повторите попытку снова.\n";
                    }
                    sounds = false;
                }
                else
                {
                    Consos.text = Consos.text + "Отмена операции настройки звука...";
                    sounds = false;
                }
            }
            // Same parsing as the sound branch, stored under MusicVolume.
            if (music)
            {
                if (word.Contains("громкость = "))
                {
                    char[] chars = word.ToCharArray();
                    int digit = -1;
                    if (char.IsDigit(chars[chars.Length - 1]))
                    {
                        digit = chars[chars.Length - 1] - 48;
                        if (char.IsDigit(chars[chars.Length - 2]))
                        {
                            digit = digit + (chars[chars.Length - 2] - 48) * 10;
                            if (char.IsDigit(chars[chars.Length - 3]))
                            {
                                digit = digit + (chars[chars.Length - 3] - 48) * 100;
                                if (char.IsDigit(chars[chars.Length - 4]))
                                {
                                    digit = -1;
                                }
                            }
                        }
                    }
                    if (digit <= 100 && digit >= 0)
                    {
                        PlayerPrefs.SetFloat("MusicVolume", (float)digit / 100);
                        Consos.text = Consos.text + "Музыка настроена.\n";
                    }
                    else
                    {
                        Consos.text = Consos.text + "Произошла ошибка, повторите попытку снова.\n";
                    }
                    music = false;
                }
                else
                {
                    Consos.text = Consos.text + "Отмена операции настройки музыки...";
                    music = false;
                }
            }
            // The off keyword is tested first because the on keyword is a substring of it; in the
            // other order, every off command would turn beeping on.
            if (word.Contains("пикание"))
            {
                Consos.text = string.Empty;
                Consos.text = Consos.text + "- " + word + "\n";
                if (word.Contains("выкл"))
                {
                    PlayerPrefs.SetInt("pik", 0);
                    Consos.text = Consos.text + "Пикание выключено";
                }
                else
                if (word.Contains("вкл"))
                {
                    PlayerPrefs.SetInt("pik", 1);
                    Consos.text = Consos.text + "Пикание включено";
                }
                else
                {
                    Consos.text = Consos.text + "Введите желаемое состояние для данного звукового эффекта";
                }
            }
            // From here on, most checks are fixed replies that only append text, and several can
            // fire for the same line.
            if (word == "привет" || word == "драсте" || word == "дратути" || word == "ку" || word == "прив" || (word.Contains("добрый") && word.Contains("день")))
            {
                Consos.text = Consos.text + "Драсте.\n";
            }
            if (word.Contains("чо") || word.Contains("че") || word.Contains("чё") || word.Contains("что") || word.Contains("чего"))
            {
                if (word.Contains("делаешь") || word.Contains("делаш"))
                {
                    Consos.text = Consos.text + "Да так. Отвечаю на глупые вопросы.\n";
                }
            }
            if (word.Contains("управление") || word.Contains("как играть"))
            {
                Consos.text = string.Empty;
                Consos.text = Consos.text + "- " + word + "\n";
                Consos.text = Consos.text + "Клавиши WASD -- передвижение,\n";
                Consos.text = Consos.text + "Клавиша Е -- действие (если предмет подсвечивается, нажимайте Е, чтобы взаимодействовать с ним),\n";
                // Bound keys are printed by KeyCode name only when both are stored; otherwise the
                // default bracket keys are named.
                if (PlayerPrefs.HasKey("FonarKeyUp") && PlayerPrefs.HasKey("FonarKeyDown"))
                {
                    Consos.text = Consos.text + "Клавиши " + (KeyCode)PlayerPrefs.GetInt("FonarKeyUp") + " и " + (KeyCode)PlayerPrefs.GetInt("FonarKeyDown") + " отвечают за поворот луча фонарика \n";
                }
                else
                {
                    Consos.text = Consos.text + "Клавиши [ и ] отвечают за поворот луча фонарика";
                }
            }
            // Loads scene 1 directly and keeps the saved progress, unlike start.
            if (word.Contains("продолжить") || word.Contains("continue"))
            {
                Consos.text = Consos.text + "Инициализация...\n";
                SceneManager.LoadScene(1);
            }
            // Set near the end of this pass, so the set-up branch at the top first runs on the
            // next frame with the same word.
            if (word.Contains("настроить"))
            {
                changing = true;
            }
            if (word == "как дела?" || word == "как делишки?" || word == "как жизнь?")
            {
                Consos.text = Consos.text + "Норм.\n";
            }
            if (word.Contains("42") || word.Contains("сорок два"))
            {
                Consos.text = Consos.text + "42! С:\n";
            }
            if ((word.Contains("где") && word.Contains("пони")) || (word.Contains("где") && word.Contains("поняхи")))
            {
                Consos.text = Consos.text + "Имей терпение, человек!\n";
            }
            if (word == "плохая идея")
            {
                Consos.text = Consos.text + "Твоё рождение было плохой идеей. Человек.\n";
            }
            if (word.Contains("сложно") || word.Contains("сложна") || word.Contains("трудно") || word.Contains("тяжко"))
            {
                Consos.text = Consos.text + "Кому же тут легко. такова жизнь, человек. привыкай.\n";
            }
            if (word.Contains("точно?") || word.Contains("серьёзно?"))
            {
                Consos.text = Consos.text + "Я не был запрогроммирован выражать степень уверенности.\n";
            }
            if (word.Contains("жаль"))
            {
                Consos.text = Consos.text + "сожалею об этом. точнее, сожалел бы, если бы умел.\n";
            }
            if (word.Contains("любимая") && word.Contains("пони"))
            {
                Consos.text = Consos.text + "Моя программа не расчитана на отбор какой-либо определенной переменной по данному условию. Сорян\n";
            }
            if (word.Contains("вау") || word.Contains("круто") || word.Contains("норм") || word.Contains("хорошо") || word.Contains("нраица") || word.Contains("нравится") || word.Contains("замечательно"))
            {
                Consos.text = Consos.text + "с:\n";
            }
            // Matches a list of swear-word fragments and answers with a fixed rebuke.
            if (word.Contains("пипец") || word.Contains("тварь") || word.Contains("тупица") || word.Contains("урод") || word.Contains("пизд") || word.Contains("сука") || word.Contains("еба") || word.Contains("хуй") || word.Contains("хер") || word.Contains("жопа"))
            {
                Consos.text = Consos.text + "Не выражаться!\n";
            }
            // Matches whole lines only. It deletes the file at waythings and recreates it empty,
            // resets LevelsSave to 0, and arms the countdown that loads scene 1. Close releases
            // the stream that Create returns.
            if (word == "start" || word == "begin" || word == "запускай" || word == "начать" || word == "начало" || word == "стартуем" || word == "старт" || word == "инициализация" || word == "запуск" || word == "начинай")
            {
                Consos.text = Consos.text + "Инициализация...\n";
                Consos.text = Consos.text + "Стирание данных...\n";
                System.IO.FileInfo delfileinfo = new System.IO.FileInfo(waythings);
                PlayerPrefs.SetInt("LevelsSave", 0);
                Consos.text = Consos.text + "Создание новой точки сохранения...\n";
                delfileinfo.Delete();
                delfileinfo.Create().Close();
                starting = true;
            }
            // Each character name prints its own fixed numbered note.
            if (word == "твайлайт спаркл")
            {
                Consos.text = Consos.text + "Заметка №6: Первое условие бессмертия - смерть.\n";
            }
            if (word == "рэйнбоу дэш")
            {
                Consos.text = Consos.text + "Заметка №1: Верный долгу рискнет всем.\n";
            }
            if (word == "флаттершай")
            {
                Consos.text = Consos.text + "Заметка №3: Тонущий корабль покинуть просто. Сложнее заставить его плыть вновь.\n";
            }
            if (word == "эпплджек")
            {
                Consos.text = Consos.text + "Заметка №5: Все живут. Но далеко не каждый действительно умирает.\n";
            }
            if (word == "пинки пай")
            {
                Consos.text = Consos.text + "Заметка №4: Смех - маска, умело скрывающая любую боль.\n";
            }
            if (word == "рарити" || word == "рэрити")
            {
                Consos.text = Consos.text + "Заметка №2: Одной из самых важных частей любого создания является чувство собственного достоинства.\n";
            }
            if (word.Contains("молч"))
            {
                Consos.text = Consos.text + "Сожалею, моя программа недостаточно совершенна для ведения беседы с человекоподобным существом. Ожидаю команды старта.\n";
            }
            // Exit words arm the shared countdown that ends in Application.Quit.
            if (word == "exit" || word == "quit" || word == "выход" || word == "выйди" || word == "конец" || word == "кончало" || word == "закройся" || word == "вырубайся" || word == "выключись")
            {
                Consos.text = Consos.text + "Закрытие...\n";
                exiting = true;
            }
        }
    }
}
