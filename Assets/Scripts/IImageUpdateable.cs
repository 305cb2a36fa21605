/*
 * An item with an id whose sprite can be set, with changes announced through OnSpriteUpdatedEvent.
 */
using System;
using UnityEngine;

public interface IImageUpdateable
{
    int id { get; }

    Sprite DisplaySprite { get; set; }

    event EventHandler<Sprite> OnSpriteUpdatedEvent;
}
