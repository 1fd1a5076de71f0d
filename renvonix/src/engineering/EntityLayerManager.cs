/*
 * Keeps an ordered list of EntityLayer objects, the current drawing layer, the current dimension
 * layer and the highest layer ID seen, which UniqueEntityLayerID turns into the next free ID.
 * Layers come in through setupBasicLayers, the parameterless constructor or addLayers. In
 * addLayers an incoming layer whose ID is taken is renumbered, and when duplicates are checked a
 * same-named layer is skipped or renamed. Lookups scan the list linearly. Deleting a layer first
 * moves any current selection on it back to the default IDs.
 */
using com.renvonix.design;
using System;
using System.Collections;
using com.objectspace.jgl;
using com.renvonix.geometry;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.engineering {

  [Serializable()]
  public class EntityLayerManager {

    public const int DEFAULT_LAYER_ID = 0;

    public const int DEFAULT_DIMESION_LAYER_ID = -4;

    public const int DISSOCIATED_LAYER_ID = -1001;

    public const int CONTINUOUS_COLOR = -16777216;

    public const double DEFAULT_LINE_WIEGHT = 0.1;
    public const double VISIBLE_LINE_WIEGHT = 0.25;

    private const int DEFAULT_COLOR = -1;

    /// <summary>
    /// ID of the layer new entities go on. Only setupBasicLayers and the setter assign it, so it is
    /// 0 otherwise.
    /// </summary>
    private int currentEntityLayerId;
    
    private int currentDimensionEntityLayerId;

    private int highestEntityLayerId;

    private Sequence layers = new Array();


    public virtual int CurrentDimensionEntityLayerId {
      get {
        return currentDimensionEntityLayerId;
      }
      set {
        currentDimensionEntityLayerId = value;
      }
    }


    public virtual int CurrentEntityLayerId {
      get {
        return currentEntityLayerId;
      }
      set {
        currentEntityLayerId = value;
      }
    }


    public virtual Sequence EntityLayers {
      get {
        return layers;
      }
      // Replacing the list rescans it for a larger ID, but an earlier higher value is kept.
      set {
        layers = value;
        updateHighestEntityLayerID();
      }
    }


    /// <summary>
    /// Builds a new list on each call, holding the layers whose IsLocked is true in list order; the
    /// layer objects are the managed ones.
    /// </summary>
    public virtual Sequence LockedEntityLayers {
      get {
        Array lockedLayers = new Array();
        IEnumerator e = layers.elements();
        while (e.MoveNext()) {
          EntityLayer layer = (EntityLayer)e.Current;
          if (layer.IsLocked) {
            lockedLayers.add(layer);
          }
        }
        return (Sequence)lockedLayers;
      }
    }


    /// <summary>
    /// Each entry is a new EntityLayer built from the original's ID, color, name, scale, comment,
    /// flags, weight and pattern.
    /// </summary>
    public virtual Sequence ClonedEntityLayers {
      get {
        Array cloned = new Array();
        IEnumerator e = layers.elements();
        while (e.MoveNext()) {
          EntityLayer layer = (EntityLayer)e.Current;
          EntityLayer clone = new EntityLayer(layer.Id, layer.Color, layer.Name, layer.LineScale, layer.Comment, layer.IsVisible, layer.IsDeletable, layer.IsLocked, layer.Weight, layer.LinePattern);
          cloned.add(clone);
        }
        return (Sequence)cloned;
      }
    }


    /// <summary>
    /// Reading this does not reserve the ID, so two reads with no add in between give the same
    /// value; after setupBasicLayers it is 10.
    /// </summary>
    public virtual int UniqueEntityLayerID {
      get {
        return highestEntityLayerId + 1;
      }
    }

    // Constructor
    public EntityLayerManager(bool setupBasicLayers) {
      // With false the list starts empty and all three IDs stay 0.
      if (setupBasicLayers) {
        this.setupBasicLayers();
      }
    }


    /// <summary>
    /// Builds a manager holding only layer 0 with the continuous pattern.
    /// CurrentDimensionEntityLayerId stays 0, not DEFAULT_DIMESION_LAYER_ID.
    /// </summary>
    public EntityLayerManager() {
      LineManager lineManager = new LineManager();
      LinePattern continuousPattern = lineManager.getPatternById("CONTINUOUS");
      EntityLayer continuousLayer = new EntityLayer(DEFAULT_LAYER_ID, DEFAULT_COLOR /* WHITE */, EntityLayer.CONTINUOUS_STRING, 1, EntityLayer.CONTINUOUS_STRING, true, false, false, DEFAULT_LINE_WIEGHT, continuousPattern);
      addLayer(continuousLayer);
    }


    /// <summary>
    /// Duplicate checking is off, so only ID collisions are handled, and the result set and ID map
    /// are discarded.
    /// </summary>
    public virtual void addLayer(EntityLayer entityLayer) {
      HashSet layersToAdd = new HashSet();
      layersToAdd.add(entityLayer);
      HashSet addedLayers = new HashSet();
      HashMap oldNewIDsMap = new HashMap();
      addLayers(layersToAdd, addedLayers, oldNewIDsMap, false);
    }

    /// <summary>
    /// Fills entityLayersAdded with the layers actually added, and entityLayersOldNewIdsMap with
    /// original ID to new ID for renumbered ones. Renumbering and renaming change the incoming
    /// layer objects in place.
    /// </summary>
    public void addLayers(HashSet entitylayersToAdd, HashSet entityLayersAdded, HashMap entityLayersOldNewIdsMap, bool checkForDuplicates) {
      // The flag check below walks this clone made on entry, while getLayerByName searches the
      // live list. So a layer added earlier in this call can cause a rename but never a skip.
      Sequence existingLayers = (Sequence)layers.Clone();
      IEnumerator i = entitylayersToAdd.elements();
      while (i.MoveNext()) {
        bool shouldAdd = true;
        EntityLayer layer = (EntityLayer)i.Current;
        EntityLayer duplicateLayer = null;
        if (checkForDuplicates) {
          duplicateLayer = getLayerByName(layer.Name);
          if (duplicateLayer != null) {
            // Once the name matches, an existing layer of that name with the same deletable and
            // locked flags and the same LineStyle suppresses the add.
            IEnumerator j = existingLayers.elements();
            while (j.MoveNext()) {
              EntityLayer existingLayer = (EntityLayer)j.Current;
              if (existingLayer.Name.Equals(layer.Name) && existingLayer.IsDeletable == layer.IsDeletable && existingLayer.IsLocked == layer.IsLocked && existingLayer.LineStyle.Equals(layer.LineStyle)) {
                shouldAdd = false;
                break;
              }
            }
          }
        }
        if (shouldAdd) {
          // The map key is the old ID because it is recorded before reassignment. With highest ID
          // 10, an incoming ID 2 becomes 11 and the map gets 2 to 11.
          if (null != getEntityLayerById(layer.Id, false)) {
            entityLayersOldNewIdsMap.add(layer.Id, UniqueEntityLayerID);
            layer.Id = UniqueEntityLayerID;
          }
          // A name clash that was not skipped appends the layer's possibly new ID, so a layer
          // named A that got ID 11 becomes A11.
          if (null != duplicateLayer) {
            layer.Name = layer.Name + Convert.ToString(layer.Id);
          }
          layers.add(layer);
          entityLayersAdded.add(layer);
          // Raised after each add so the next colliding layer in this call gets a larger ID.
          updateHighestEntityLayerID();
        }
      }
    }

    /// <summary>
    /// Current selections are moved to the defaults before removal.
    /// </summary>
    public virtual void deleteLayer(int layerId) {
      if (layerId == CurrentEntityLayerId) {
        CurrentEntityLayerId = DEFAULT_LAYER_ID;
      }
      if (layerId == CurrentDimensionEntityLayerId) {
        CurrentDimensionEntityLayerId = DEFAULT_DIMESION_LAYER_ID;
      }
      layers.remove(getEntityLayerById(layerId, true));
    }


    public virtual void deleteLayers(HashSet layersToDelete) {
      IEnumerator j = layersToDelete.elements();
      while (j.MoveNext()) {
        EntityLayer layer = (EntityLayer)j.Current;
        deleteLayer(layer.Id);
      }
    }


    /// <summary>
    /// An object that is not an IHeaderPropertiesOwner counts as unlocked, and a null list drops
    /// that group. Locked state is asked of HeaderProperties with this manager passed in.
    /// </summary>
    public virtual void segregateLockedAndUnlockedEntities(Sequence headerPropertyOwners, Sequence locked, Sequence unlocked) {
      IEnumerator e = headerPropertyOwners.elements();
      while (e.MoveNext()) {
        Object obj = e.Current;
        bool isLocked = (obj is IHeaderPropertiesOwner) && ((IHeaderPropertiesOwner)obj).HeaderProperties.isLocked(this);
        if (isLocked && null != locked) {
          locked.add(obj);
        }
        else if (!isLocked && null != unlocked) {
          unlocked.add(obj);
        }
      }
    }


    /// <summary>
    /// Returns the first layer whose ID matches. If none matches, it returns null when
    /// shouldReturnDefaultIfNotFound is false and otherwise the first layer in the list.
    /// </summary>
    public virtual EntityLayer getEntityLayerById(int layerId, bool shouldReturnDefaultIfNotFound = true) {
      IEnumerator i = layers.elements();
      while (i.MoveNext()) {
        EntityLayer layer = (EntityLayer)i.Current;
        if (layer.Id == layerId) {
          return layer;
        }
      }
      if (!shouldReturnDefaultIfNotFound) {
        return null;
      }
      return (EntityLayer)layers.front();
    }


    /// <summary>
    /// Calls each stored layer's Equals with the argument.
    /// </summary>
    public virtual bool contains(EntityLayer layer) {
      ForwardIterator i = layers.start();
      while (i.hasMoreElements()) {
        Object currentLayer = i.nextElement();
        if (currentLayer.Equals(layer)) {
          return true;
        }
      }
      return false;
    }


    /// <summary>
    /// Exact, case-sensitive Name match; first hit or null.
    /// </summary>
    public virtual EntityLayer getLayerByName(String layerName) {
      IEnumerator i = layers.elements();
      while (i.MoveNext()) {
        EntityLayer layer = (EntityLayer)i.Current;
        if (layer.Name.Equals(layerName)) {
          return layer;
        }
      }
      return null;
    }

    /// <summary>
    /// Replaces any layers with nine built-in ones, each visible, not deletable and unlocked. It
    /// then points the current IDs at the default and dimension layers.
    /// </summary>
    private void setupBasicLayers() {
      LineManager lineManager = new LineManager();
      LinePattern linePatternContinuous = lineManager.getPatternById("CONTINUOUS");
      LinePattern linePatternDashed = lineManager.getPatternById("DASHED");
      LinePattern linePatternHidden = lineManager.getPatternById("HIDDEN");
      LinePattern linePatternPhantom = lineManager.getPatternById("PHANTOM");
      LinePattern linePatternCenter = lineManager.getPatternById("CENTER");
      int color1 = -8384106;
      int color2 = -15368176;
      int color3 = -5592406;
      int color4 = -8189936;
      EntityLayer normal = new EntityLayer(DEFAULT_LAYER_ID, CONTINUOUS_COLOR, EntityLayer.CONTINUOUS_STRING, 1, EntityLayer.CONTINUOUS_STRING, true, false, false, DEFAULT_LINE_WIEGHT, linePatternContinuous);
      EntityLayer visible = new EntityLayer(-2, CONTINUOUS_COLOR, EntityLayer.VISIBLE_STRING, 1, EntityLayer.VISIBLE_STRING, true, false, false, VISIBLE_LINE_WIEGHT, linePatternContinuous);
      EntityLayer center = new EntityLayer(1, color1, EntityLayer.CENTER_STRING, 1, EntityLayer.CENTER_STRING, true, false, false, DEFAULT_LINE_WIEGHT, linePatternCenter);
      EntityLayer dashed = new EntityLayer(2, color2, EntityLayer.DASHED_STRING, 1, EntityLayer.DASHED_STRING, true, false, false, DEFAULT_LINE_WIEGHT, linePatternDashed);
      EntityLayer hidden = new EntityLayer(3, color3, EntityLayer.HIDDEN_STRING, 1, EntityLayer.HIDDEN_STRING, true, false, false, DEFAULT_LINE_WIEGHT, linePatternHidden);
      EntityLayer phantom = new EntityLayer(4, color4, EntityLayer.PHANTOM_STRING, 1, EntityLayer.PHANTOM_STRING, true, false, false, DEFAULT_LINE_WIEGHT, linePatternPhantom);
      EntityLayer bendCenter = new EntityLayer(-1, color1, EntityLayer.BEND_CENTER_STRING, 1, EntityLayer.BEND_CENTER_STRING, true, false, false, DEFAULT_LINE_WIEGHT, linePatternCenter);
      EntityLayer tangentEdges = new EntityLayer(-3, CONTINUOUS_COLOR, EntityLayer.TANGENT_EDGES_STRING, 1, EntityLayer.TANGENT_EDGES_STRING, true, false, false, DEFAULT_LINE_WIEGHT, linePatternContinuous);
      EntityLayer dimensions = new EntityLayer(DEFAULT_DIMESION_LAYER_ID, CONTINUOUS_COLOR, EntityLayer.DIMENSIONS_STRING, 1, EntityLayer.DIMENSIONS_STRING, true, false, false, DEFAULT_LINE_WIEGHT, linePatternContinuous);
      layers.clear();
      layers.add(normal);
      layers.add(center);
      layers.add(dashed);
      layers.add(hidden);
      layers.add(phantom);
      layers.add(bendCenter);
      layers.add(visible);
      layers.add(tangentEdges);
      layers.add(dimensions);
      // Set to the layer count, 9, not the largest ID, 4.
      highestEntityLayerId = layers.size();
      currentEntityLayerId = DEFAULT_LAYER_ID;
      currentDimensionEntityLayerId = DEFAULT_DIMESION_LAYER_ID;
    }


    /// <summary>
    /// Only ever raises the value, so deleting or replacing layers never lowers it and deleted IDs
    /// are not handed out again.
    /// </summary>
    private void updateHighestEntityLayerID() {
      if (null != layers) {
        IEnumerator k = layers.elements();
        while (k.MoveNext()) {
          EntityLayer layer = (EntityLayer)k.Current;
          if (layer.Id > highestEntityLayerId) {
            highestEntityLayerId = layer.Id;
          }
        }
      }
    }

  }
}
