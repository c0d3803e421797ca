// Stand-in for UniRx: the members the module calls, handing the work on to System.Reactive.
// There is no frame loop here, so ObserveOnMainThread leaves each value on the thread that set it.
extern alias Rx;

using System;
using UnityEngine.UI;
using Linq = Rx::System.Reactive.Linq.Observable;
using RxExtensions = Rx::System.ObservableExtensions;

namespace UniRx
{
    public struct Unit
    {
    }

    public interface IReadOnlyReactiveProperty<T> : IObservable<T>
    {
        T Value { get; }
    }

    public interface IReactiveProperty<T> : IReadOnlyReactiveProperty<T>
    {
        new T Value { get; set; }
    }

    public class ReactiveProperty<T> : IReactiveProperty<T>
    {
        public T Value
        {
            get => subject.Value;
            // Notifies on every set, even of an equal value; UniRx's ReactiveProperty skips a
            // value equal to the current one.
            set => subject.OnNext(value);
        }

        private readonly Rx::System.Reactive.Subjects.BehaviorSubject<T> subject;

        public ReactiveProperty() : this(default)
        {
        }

        public ReactiveProperty(T initialValue)
        {
            subject = new Rx::System.Reactive.Subjects.BehaviorSubject<T>(initialValue);
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return subject.Subscribe(observer);
        }
    }

    public static class Observable
    {
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            // Fires on System.Reactive's default thread-pool scheduler, not on Unity's main thread
            // as UniRx's Timer does.
            return Linq.Timer(dueTime);
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Linq.Where(source, predicate);
        }

        public static IObservable<T> Do<T>(this IObservable<T> source, Action<T> onNext)
        {
            return Linq.Do(source, onNext);
        }

        public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> source)
        {
            return source;
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source)
        {
            return RxExtensions.Subscribe(source);
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return RxExtensions.Subscribe(source, onNext);
        }

        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            return button.onClick;
        }
    }
}
