/*
 * Stack that always has a fallback element. Pop and Peek return the constructor's element instead
 * of throwing when the stack is empty, and Push refuses an element equal to the current top. The
 * methods hide the Stack<T> ones with new, so calls made through a Stack<T> reference skip these
 * rules.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Common.StateMachine {
    public class FixedBottomStack<T> : Stack<T> {

        private T defaultElement;

        public FixedBottomStack(T defaultState) {
            this.defaultElement = defaultState;
            // The element becomes the first entry. It can be popped like any other, and after that
            // the empty-stack rule keeps returning it.
            this.Push(this.defaultElement);
        }

        new public T Pop() {
            if (isEmpty()) {
                // For example, from [D, A], Pop gives A, then D, then D again while the stack
                // stays empty.
                return defaultElement;
            }            
            return base.Pop();
        }

        new public T Peek() {
            if (isEmpty()) {
                return defaultElement;
            }
            return base.Peek();
        }

        new public void Push(T element) {
            // Compared with Peek, so pushing the fallback onto an empty stack is skipped, and
            // pushing A twice in a row stores it once.
            if (topIsDifferentThan(element)) {
                base.Push(element);
            }
        }

        private bool topIsDifferentThan(T element) {
            return !(Peek().Equals(element));
        }

        public void ClearIf(bool condition) {
            if (condition) {
                // Removes the fallback entry too; Peek and Pop still return it afterwards.
                base.Clear();
            }
        }

        private bool isEmpty() {
            return Count == 0;
        }
    }
}
