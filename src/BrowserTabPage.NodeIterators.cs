/*
 * Two hand-written enumerator state machines walk the tab page's node trees and yield bool values,
 * so a caller can advance a long tree walk one step per MoveNext. ChildEnumerator walks a node's
 * Children and yields false for each visited child. It descends through Owner.EnumerateChildren
 * into children flagged aj that fail the branch matcher, and at the end passes any matched
 * children to node.c and yields true. CombinedNodeIterator reads Pairs to fill five BranchInfo
 * matchers, then drives such walks over the rule nodes, leftRoot and rightRoot, and finally queues
 * the side-collected nodes through QueueLeft and QueueRight. Both keep their resume point in a
 * state field, and neither supports Reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

internal sealed partial class BrowserTabPage : TabPage {
    private sealed partial class ChildEnumerator : IEnumerable<bool>, IEnumerable, IEnumerator<bool>, IDisposable, IEnumerator {
        /// <summary>
        /// State codes: 0 means fresh, 1 means suspended after forwarding a value from the nested
        /// walk, 2 means suspended after the per-child false, 3 means after the final true, -3
        /// means inside the nested walk and -1 means running or finished; each call resumes from
        /// the saved state and runs to the next yield point.
        /// </summary>
        bool IEnumerator.MoveNext() {
            try {
                bool resumeInner = false;
                switch (this.state) {
                    // On the first call there is nothing to do when there is no node or when
                    // neither matcher has any entries; otherwise the walk starts at the first
                    // child with no results yet.
                    case 0:
                        this.state = -1;
                        if (this.node == null) {
                            return false;
                        }
                        if (this.branch.IsEmpty && (this.alternate == null || this.alternate.IsEmpty)) {
                            return false;
                        }
                        this.results = null;
                        this.items = this.node.Children;
                        this.index = 0;
                        break;
                    // Resuming inside a nested walk: the loop below continues the open inner
                    // enumerator instead of reading the next child.
                    case 1:
                        this.state = -3;
                        resumeInner = true;
                        break;
                    // The previous child has already been reported, so the walk moves on to the
                    // next one.
                    case 2:
                        this.state = -1;
                        this.currentItem = null;
                        this.index = this.index + 1;
                        break;
                    // After the final true the walk is over.
                    case 3:
                        this.state = -1;
                        return false;
                    default:
                        return false;
                }
                while (true) {
                    bool found;
                    // Each value of the nested walk is forwarded unchanged and ORed into matched,
                    // so the parent knows whether any true came from below.
                    if (resumeInner) {
                        resumeInner = false;
                        if (this.inner.MoveNext()) {
                            bool value = this.inner.Current;
                            this.matched = this.matched | value;
                            this.current = value;
                            this.state = 1;
                            return true;
                        }
                        // Once the nested walk is finished, the child counts as found only if
                        // something below reported true, done was requested, and the child is a
                        // folder not flagged aj.
                        this.ReleaseInnerIterator();
                        this.inner = null;
                        found = this.matched & this.done && this.currentItem.IsFolder && !this.currentItem.aj;
                    } else {
                        // All children have been visited, so the loop is left to report results.
                        if (this.index >= this.items.Length) {
                            break;
                        }
                        this.currentItem = this.items[this.index];
                        // reverse is passed only to the branch matcher; the alternate matcher is
                        // asked with false.
                        found = this.branch.Matches(this.currentItem, this.reverse);
                        if (!found) {
                            // A child that the branch does not match but the alternate does is
                            // added to the shared collected list, which CombinedNodeIterator later
                            // queues.
                            if (this.alternate != null && this.alternate.Matches(this.currentItem, false)) {
                                this.collected.Add(this.currentItem);
                            }
                            // A non-matching child flagged aj is descended into with the same
                            // matchers and collected list; matched is cleared so that only this
                            // subtree's results count.
                            if (this.currentItem.aj) {
                                this.matched = false;
                                this.inner = this.Owner.EnumerateChildren(this.currentItem, this.branch, this.done, this.reverse, this.alternate, this.collected).GetEnumerator();
                                this.state = -3;
                                resumeInner = true;
                                continue;
                            }
                        }
                    }
                    // Matched children go into a set created on first need, so a walk with no
                    // match never allocates one and duplicates collapse.
                    if (found) {
                        if (this.results == null) {
                            this.results = new HashSet<TreeNode2>();
                        }
                        this.results.Add(this.currentItem);
                    }
                    // Each visited child yields false, so the caller advances the walk one child
                    // at a time.
                    this.current = false;
                    this.state = 2;
                    return true;
                }
                // Results reach node.c only when at least one child matched, and then a single
                // true is the last value; for example, three children where the second matches
                // yield false, false, false, then true after node.c receives a one-item set.
                this.items = null;
                if (this.results == null) {
                    return false;
                }
                this.node.c(this.results);
                this.current = true;
                this.state = 3;
                return true;
            } catch {
                ((IDisposable)this).Dispose();
                throw;
            }
        }

        /// <summary>
        /// state is set to -1 first, so the object no longer counts as inside the nested walk once
        /// its enumerator is released.
        /// </summary>
        private void ReleaseInnerIterator() {
            this.state = -1;
            if (this.inner != null) {
                this.inner.Dispose();
            }
        }

        bool IEnumerator<bool>.Current {
            get {
                return this.current;
            }
        }

        void IEnumerator.Reset() {
            throw new NotSupportedException();
        }

        object IEnumerator.Current {
            get {
                return this.current;
            }
        }

        /// <summary>
        /// This object is reused only on its first enumeration on the creating thread (state -2);
        /// otherwise a new instance starts at state 0. Either way the public parameter fields are
        /// copied into the working fields, so each enumeration starts from the public values.
        /// </summary>
        IEnumerator<bool> IEnumerable<bool>.GetEnumerator() {
            ChildEnumerator result;
            if (this.state == -2 && this.threadId == Environment.CurrentManagedThreadId) {
                this.state = 0;
                result = this;
            } else {
                result = new ChildEnumerator(0);
                result.Owner = this.Owner;
            }
            result.node = this.Node;
            result.branch = this.Branch;
            result.done = this.Done;
            result.reverse = this.Reverse;
            result.alternate = this.Alternate;
            result.collected = this.Collected;
            return result;
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return ((IEnumerable<bool>) this).GetEnumerator();
        }
    }

    /// <summary>
    /// Runs six stages in order: scan Pairs, walk the rule nodes, walk leftRoot, walk rightRoot,
    /// queue nodesA to the left, queue nodesB to the right. A positive state from 1 to 6 means
    /// suspended after a yield in that stage; a negative state from -3 to -8 means that stage's
    /// enumerator is open.
    /// </summary>
    private sealed class CombinedNodeIterator : IEnumerable<bool>, IEnumerable, IEnumerator<bool>, IDisposable, IEnumerator {
        private int state;

        private bool current;

        private int threadId;

        /// <summary>
        /// Working copy of Pairs taken by GetEnumerator; MoveNext reads only this one.
        /// </summary>
        private List<ItemSet> pairs;

        public List<ItemSet> Pairs;

        public BrowserTabPage Owner;

        /// <summary>
        /// matcherA gets both Label and Target of every pinned or hidden entry and drives the
        /// rule-node walks; B and D split those labels by pinned versus not, and C and E split the
        /// targets by hidden versus not.
        /// </summary>
        private BranchInfo matcherA;

        private BranchInfo matcherB;

        private BranchInfo matcherC;

        private BranchInfo matcherD;

        private BranchInfo matcherE;

        /// <summary>
        /// Filled by the leftRoot and rightRoot walks with nodes that fail matcherB or matcherC but
        /// match matcherD or matcherE; they are queued in stages 5 and 6.
        /// </summary>
        private List<TreeNode2> nodesA;

        private List<TreeNode2> nodesB;

        private List<ItemSet>.Enumerator pairEnumerator;

        private TreeNode2[] nodeGroup;

        private int groupIndex;

        private IEnumerator<bool> innerEnumerator;

        private List<TreeNode2>.Enumerator nodeEnumerator;

        public CombinedNodeIterator(int initialState) {
            this.state = initialState;
            this.threadId = Environment.CurrentManagedThreadId;
        }

        /// <summary>
        /// Releases the enumerator of whichever stage the state names, then clears every working
        /// field and returns to state -2.
        /// </summary>
        void IDisposable.Dispose() {
            switch (this.state) {
                case -3:
                case 1:
                    this.DisposePairs();
                    break;
                case -4:
                case 2:
                    this.DisposeMatcherA();
                    break;
                case -5:
                case 3:
                    this.DisposeMatcherB();
                    break;
                case -6:
                case 4:
                    this.DisposeMatcherC();
                    break;
                case -7:
                case 5:
                    this.DisposeNodesA();
                    break;
                case -8:
                case 6:
                    this.DisposeNodesB();
                    break;
            }
            this.matcherA = null;
            this.matcherB = null;
            this.matcherC = null;
            this.matcherD = null;
            this.matcherE = null;
            this.nodesA = null;
            this.nodesB = null;
            this.pairEnumerator = default(List<ItemSet>.Enumerator);
            this.nodeGroup = null;
            this.innerEnumerator = null;
            this.nodeEnumerator = default(List<TreeNode2>.Enumerator);
            this.state = -2;
        }

        bool IEnumerator.MoveNext() {
            try {
                // stage records where to resume; each later block runs when stage is at or below
                // its number, so finishing one stage falls straight through to the next.
                int stage;
                switch (this.state) {
                    // The first call builds the five matchers empty and opens the Pairs
                    // enumerator.
                    case 0:
                        this.state = -1;
                        this.matcherA = new BranchInfo();
                        this.matcherB = new BranchInfo();
                        this.matcherC = new BranchInfo();
                        this.matcherD = new BranchInfo();
                        this.matcherE = new BranchInfo();
                        this.pairEnumerator = this.pairs.GetEnumerator();
                        this.state = -3;
                        stage = 1;
                        break;
                    case 1:
                        this.state = -3;
                        stage = 1;
                        break;
                    case 2:
                        this.state = -4;
                        stage = 2;
                        break;
                    case 3:
                        this.state = -5;
                        stage = 3;
                        break;
                    case 4:
                        this.state = -6;
                        stage = 4;
                        break;
                    case 5:
                        this.state = -7;
                        stage = 5;
                        break;
                    case 6:
                        this.state = -8;
                        stage = 6;
                        break;
                    default:
                        return false;
                }
                if (stage == 1) {
                    // One entry is handled per call; for example, entries pinned, neither and
                    // hidden yield true, false, true. matcherA then holds labels and targets of
                    // entries one and three, B the label of one, D the label of three, C the
                    // target of three and E the target of one.
                    if (this.pairEnumerator.MoveNext()) {
                        ItemSet entry = this.pairEnumerator.Current;
                        bool flagged = entry.IsPinned || entry.IsHidden;
                        if (flagged) {
                            this.matcherA.AddName(entry.Criteria.Label);
                            this.matcherA.AddName(entry.Criteria.Target);
                            if (entry.IsPinned) {
                                this.matcherB.AddName(entry.Criteria.Label);
                            } else {
                                this.matcherD.AddName(entry.Criteria.Label);
                            }
                            if (entry.IsHidden) {
                                this.matcherC.AddName(entry.Criteria.Target);
                            } else {
                                this.matcherE.AddName(entry.Criteria.Target);
                            }
                        }
                        this.current = flagged;
                        this.state = 1;
                        return true;
                    }
                    this.DisposePairs();
                    this.pairEnumerator = default(List<ItemSet>.Enumerator);
                    // With no pinned or hidden entry matcherA is empty, and every later stage is
                    // skipped.
                    if (this.matcherA.IsEmpty) {
                        return false;
                    }
                    // The five rule nodes are walked in this order.
                    this.nodeGroup = new TreeNode2[] {
                        this.Owner.SizeRules,
                        this.Owner.PathRules,
                        this.Owner.TypeRules,
                        this.Owner.FlagRules,
                        this.Owner.DateRules
                    };
                    this.groupIndex = 0;
                }
                if (stage <= 2) {
                    // On resume the open inner enumerator is continued instead of starting a new
                    // walk for the current group.
                    bool resuming = stage == 2;
                    while (resuming || this.groupIndex < this.nodeGroup.Length) {
                        if (!resuming) {
                            TreeNode2 groupNode = this.nodeGroup[this.groupIndex];
                            // Rule-node walks run with done and reverse both true, with no
                            // alternate matcher and no collection list.
                            this.innerEnumerator = this.Owner.EnumerateChildren(groupNode, this.matcherA, true, true, null, null).GetEnumerator();
                            this.state = -4;
                        }
                        resuming = false;
                        if (this.innerEnumerator.MoveNext()) {
                            this.current = this.innerEnumerator.Current;
                            this.state = 2;
                            return true;
                        }
                        this.DisposeMatcherA();
                        this.innerEnumerator = null;
                        this.groupIndex = this.groupIndex + 1;
                    }
                    this.nodeGroup = null;
                    // Both lists are created before the leftRoot walk, which fills nodesA through
                    // its alternate matcher D.
                    this.nodesA = new List<TreeNode2>();
                    this.nodesB = new List<TreeNode2>();
                    this.innerEnumerator = this.Owner.EnumerateChildren(this.Owner.leftRoot, this.matcherB, false, false, this.matcherD, this.nodesA).GetEnumerator();
                    this.state = -5;
                }
                if (stage <= 3) {
                    if (this.innerEnumerator.MoveNext()) {
                        this.current = this.innerEnumerator.Current;
                        this.state = 3;
                        return true;
                    }
                    this.DisposeMatcherB();
                    this.innerEnumerator = null;
                    // rightRoot is walked the same way, with matcherC and alternate matcherE,
                    // collecting into nodesB.
                    this.innerEnumerator = this.Owner.EnumerateChildren(this.Owner.rightRoot, this.matcherC, false, false, this.matcherE, this.nodesB).GetEnumerator();
                    this.state = -6;
                }
                if (stage <= 4) {
                    if (this.innerEnumerator.MoveNext()) {
                        this.current = this.innerEnumerator.Current;
                        this.state = 4;
                        return true;
                    }
                    this.DisposeMatcherC();
                    this.innerEnumerator = null;
                    // Queuing starts only after both tree walks have ended, so the lists are
                    // complete before they are enumerated.
                    this.nodeEnumerator = this.nodesA.GetEnumerator();
                    this.state = -7;
                }
                if (stage <= 5) {
                    if (this.nodeEnumerator.MoveNext()) {
                        // Each queued node yields false.
                        this.Owner.QueueLeft(this.nodeEnumerator.Current);
                        this.current = false;
                        this.state = 5;
                        return true;
                    }
                    this.DisposeNodesA();
                    this.nodeEnumerator = default(List<TreeNode2>.Enumerator);
                    this.nodeEnumerator = this.nodesB.GetEnumerator();
                    this.state = -8;
                }
                if (this.nodeEnumerator.MoveNext()) {
                    this.Owner.QueueRight(this.nodeEnumerator.Current);
                    this.current = false;
                    this.state = 6;
                    return true;
                }
                // Both lists are drained and the sequence ends.
                this.DisposeNodesB();
                this.nodeEnumerator = default(List<TreeNode2>.Enumerator);
                return false;
            } catch {
                ((IDisposable)this).Dispose();
                throw;
            }
        }

        /// <summary>
        /// These helpers set state -1 before releasing, so a later Dispose finds no open stage and
        /// releases nothing twice.
        /// </summary>
        private void DisposePairs() {
            this.state = -1;
            this.pairEnumerator.Dispose();
        }

        private void DisposeMatcherA() {
            this.state = -1;
            if (this.innerEnumerator != null) {
                this.innerEnumerator.Dispose();
            }
        }

        private void DisposeMatcherB() {
            this.state = -1;
            if (this.innerEnumerator != null) {
                this.innerEnumerator.Dispose();
            }
        }

        private void DisposeMatcherC() {
            this.state = -1;
            if (this.innerEnumerator != null) {
                this.innerEnumerator.Dispose();
            }
        }

        private void DisposeNodesA() {
            this.state = -1;
            this.nodeEnumerator.Dispose();
        }

        private void DisposeNodesB() {
            this.state = -1;
            this.nodeEnumerator.Dispose();
        }

        bool IEnumerator<bool>.Current {
            get {
                return this.current;
            }
        }

        void IEnumerator.Reset() {
            throw new NotSupportedException();
        }

        object IEnumerator.Current {
            get {
                return this.current;
            }
        }

        /// <summary>
        /// Follows the same reuse rule as ChildEnumerator.GetEnumerator, but only Pairs is copied.
        /// </summary>
        IEnumerator<bool> IEnumerable<bool>.GetEnumerator() {
            CombinedNodeIterator result;
            if (this.state == -2 && this.threadId == Environment.CurrentManagedThreadId) {
                this.state = 0;
                result = this;
            } else {
                result = new CombinedNodeIterator(0);
                result.Owner = this.Owner;
            }
            result.pairs = this.Pairs;
            return result;
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return ((IEnumerable<bool>) this).GetEnumerator();
        }
    }

    public delegate void StatusHandler(string text);

    public delegate void EntryChangedHandler(ServerEntry entry);
}
