/*
 * Drives the reel's animation chain and reports its stages through three events. Start puts the
 * bird in flight, shows one coin per doubloon and registers handlers on the animators'
 * BaseAnimatorEventer behaviours; OnDestroy removes them by the same state names. StartCircuit
 * triggers the last visible coin, and the end of that coin's exit state raises OnEndInsertCoins.
 * EndCircuit plays MainBird's BirdTakeItem, whose end raises OnDropItemComplete and shows the
 * carriage sprite. CarriageFinalize sends the carriage off, and the end of its roll-out raises
 * OnRollItemComplete and hides that sprite again.
 */
using UnityEngine;



    /// <summary>
    /// Контроллер анимации колеса
    /// </summary>
    public class ReelAnimatorsController : MonoBehaviour
    {
        private const int COINS_COUNT = 3;

        /// <summary>
        /// Компонент активный при рандоме 
        /// </summary>
        public ReelFishIndicator _fishIndicator;

        /// <summary>
        /// Иконка в пустой клетке
        /// </summary>
        [SerializeField]
        private SpriteRenderer BirdContainerImage;

        /// <summary>
        /// Иконка в пустой клетке
        /// </summary>
        [SerializeField]
        private SpriteRenderer CarriageContainerImage;


        /// <summary>
        /// Контроллируемый аниматор
        /// </summary>
        [SerializeField]
        private Animator Pig;

        /// <summary>
        /// Контроллируемый аниматор
        /// </summary>
        [SerializeField]
        private Animator Carriage;

        /// <summary>
        /// Контроллируемый аниматор
        /// </summary>
        [SerializeField]
        private Animator Bird;


        /// <summary>
        /// Контроллируемый аниматор
        /// </summary>
        [SerializeField]
        private Animator MainBird;


        /// <summary>
        /// Контроллируемые аниматоры кнопок
        /// </summary>
        [SerializeField]
        private Animator[] Coins;

        /// <summary>
        /// Поведение для анимированных монет
        /// </summary>
        private BaseAnimatorEventer[] _coins;

        /// <summary>
        /// Поведение для
        /// </summary>
        private BaseAnimatorEventer _bird;
        /// <summary>
        /// Поведение для телеги
        /// </summary>
        private BaseAnimatorEventer _carriage;

        /// <summary>
        /// Событие для операции применения аниматоров
        /// </summary>
        public ReelAnimatorsEvent OnEndInsertCoins;

        /// <summary>
        /// Событие для операции применения аниматоров
        /// </summary>
        public ReelAnimatorsEvent OnDropItemComplete;

        /// <summary>
        /// Событие для операции применения аниматоров
        /// </summary>
        public ReelAnimatorsEvent OnRollItemComplete;



        private void Awake()
        {
            // OnBirdCarryItem is passed to MainBird's AttackCollision under BirdTakeItem here and
            // is registered again in Start on the animator state of that name, so both paths can
            // reach it.
            MainBird.gameObject.GetComponent<AttackCollision>().SetHandlerToFrameEvent("BirdTakeItem", OnBirdCarryItem);
        }

        void Start()
        {
            //Анимация полёта птицы
            Bird.Play("Fly");

            // One behaviour slot per coin animator; a slot stays null when its animator has no
            // BaseAnimatorEventer, and OnDestroy skips such slots.
            _coins = new BaseAnimatorEventer[Coins.Length];
            //добавляем событие окончания анимации монеты
            for (int i = 0; i < Coins.Length; i++)
            {
                _coins[i] = Coins[i].GetBehaviour<BaseAnimatorEventer>();
                if (_coins[i] == null)
                {
                    Debug.LogError("EventController not found in animator " + Coins[i]);
                    continue;
                }

                _coins[i].AddNewCustomState("exit", OnInserCoin);
            }

            // Matches coin visibility to the profile's doubloons at startup; OnInserCoin repeats
            // this after each coin animation ends.
            CheckDobloons();

            _bird = MainBird.GetBehaviour<BaseAnimatorEventer>();
            // This branch returns from Start, so the carriage lookup below runs only when
            // MainBird's behaviour was found.
            if (_bird == null)
            {
                Debug.LogError("EventController not found in animator " + MainBird);
                return;
            }
            _bird.AddNewCustomState("BirdTakeItem", OnBirdCarryItem);
            _bird.AddNewCustomState("BirdStart", OnBirdFlyToReel);


            _carriage = Carriage.GetBehaviour<BaseAnimatorEventer>();
            if (_carriage == null)
            {
                Debug.LogError("EventController not found in animator " + Carriage);
                return;
            }
            _carriage.AddNewCustomState("outOfTelegka", OnRollOutItem);
            _carriage.AddNewCustomState("inOnTelegka", OnCarriageComeBack);
        }

        /// <summary>
        /// The scan starts at the highest index, so only the last active coin gets End. With three
        /// coins and two doubloons, coins 0 and 1 are visible and coin 1 is triggered. With no
        /// visible coin, only the fish indicator plays.
        /// </summary>
        public void StartCircuit()
        {
            Debug.LogWarning("StartCircuit");
            _fishIndicator.Play();
            for (int i = Coins.Length - 1; i >= 0; i--)
            {
                if (Coins[i].gameObject.activeSelf)
                {
                    Coins[i].SetTrigger("End");
                    break;
                }
            }
        }

        public void EndCircuit()
        {
            MainBird.Play("BirdTakeItem");
        }

        public void CarriageFinalize()
        {
            Carriage.SetTrigger("go");
        }

        /// <summary>
        /// Обработчик события окончания анимации монеты
        /// </summary>
        /// <param name="type"></param>
        private void OnInserCoin(AnimatorEventType type)
        {
            // Only the end phase counts: it raises OnEndInsertCoins, re-applies the doubloon count
            // to the coins and switches Bird to its spin idle.
            if (type == AnimatorEventType.end)
            {
                if (OnEndInsertCoins != null)
                    OnEndInsertCoins();

                CheckDobloons();
                Bird.Play("BirdReelSpinIdle");
            }
        }

        /// <summary>
        /// Обработчик события начала анимации птицы
        /// </summary>
        /// <param name="type"></param>
        private void OnBirdCarryItem(AnimatorEventType type)
        {
            // At the start of the take, Bird (not MainBird) fades back to Fly over 0.2 seconds and
            // the pig hides.
            if (type == AnimatorEventType.start)
            {
                Bird.CrossFade("Fly", 0.2f);
                Pig.Play("HideSwin");
            }
            if (type == AnimatorEventType.end)
            {
                if (OnDropItemComplete != null)
                    OnDropItemComplete.Invoke();

                CarriageContainerImage.gameObject.SetActive(true);
            }
        }

        private void OnRollOutItem(AnimatorEventType type)
        {
            if (type == AnimatorEventType.end)
            {
                if (OnRollItemComplete != null)
                    OnRollItemComplete.Invoke();

                // The event is raised before the sprite is hidden, so listeners still find it
                // active.
                CarriageContainerImage.gameObject.SetActive(false);
            }
        }

        private void OnCarriageComeBack(AnimatorEventType type)
        {
            if (type == AnimatorEventType.end)
            {
                // The pig fades to IdleSwin over 0.25 seconds, ending the HideSwin started in
                // OnBirdCarryItem.
                Pig.CrossFade("IdleSwin", 0.25f);
            }
        }

        private void OnBirdFlyToReel(AnimatorEventType type)
        {
            if (type == AnimatorEventType.end)
            {
                // After BirdStart ends, Bird settles into Idle over 0.15 seconds.
                Bird.CrossFade("Idle", 0.15f);
            }
        }

        /// <summary>
        /// Реагирование на выход из фала - удалять свои события.
        /// </summary>
        private void OnDestroy()
        {
            // Each removal is guarded because Start can leave coin slots, _bird or _carriage unset
            // when a behaviour is missing.
            if (_coins != null)
                for (int i = 0; i < _coins.Length; i++)
                    if (_coins[i] != null)
                        _coins[i].DeleteCustomState("exit");

            if (_bird != null)
            {
                _bird.DeleteCustomState("BirdTakeItem");
                _bird.DeleteCustomState("BirdStart");
                MainBird.gameObject.GetComponent<AttackCollision>().DeleteHandlerFrameEvent("BirdTakeItem", OnBirdCarryItem);
            }

            if (_carriage != null)
            {
                _carriage.DeleteCustomState("outOfTelegka");
                _carriage.DeleteCustomState("inOnTelegka");
            }
        }

        public void SetItemInContainer(Sprite itemSprite)
        {
            // Both containers get the same sprite; the carriage copy stays hidden until the end of
            // OnBirdCarryItem shows it.
            BirdContainerImage.sprite = itemSprite;
            CarriageContainerImage.sprite = itemSprite;
            CarriageContainerImage.gameObject.SetActive(false);

        }


        private void CheckDobloons()
        {
            for (var i = 0; i < Coins.Length; i++)
            {
                // Coin i is shown when i + 1 <= doubloons. With three coins, 0 doubloons hides
                // all, 2 shows indices 0 and 1, and 5 shows all three.
                Coins[i].gameObject.SetActive(i + 1 <= Profile.instance.doubloons);
            }
        }
    }
