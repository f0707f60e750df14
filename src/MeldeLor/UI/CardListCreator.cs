/*
 * Builds a card-list object from CardListUtil's base object and adds a CardList. Wrapping an
 * existing target is not supported.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MeldeLor.UI
{
    public class CardListCreator : ControlCreator
    {
        public override GameObject Create()
        {
            var card = CardListUtil.Create();
            card.AddComponent<CardList>();
            return card;
        }

        //抽象类ControlCreator要求
        public override GameObject Create(GameObject target)
        {
            throw new System.NotSupportedException();
        }
    }
}
