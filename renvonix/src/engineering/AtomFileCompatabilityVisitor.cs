/*
 * Collects the display names of features in a part, an assembly or a drawing that this visitor
 * treats as unavailable, all into one shared list field. visit(IDesignWorkspace) sends the owned
 * design to the part or assembly overload. That overload runs a fixed series of checks, and the
 * drawing overload runs four sheet and view checks. Every check adds names through
 * addInCompatibleFeatureInList, which skips duplicates, so list order follows detection order.
 * Most names are localized resource text cut down by getContextMenuText, but the mating checks add
 * the raw localized text. Callers read InCompatibleFeatures after the workspace has accepted the
 * visitor.
 */
using System;
using com.objectspace.jgl;
using Array = com.objectspace.jgl.Array;

using com.renvonix.utils;
using System.Reflection;


using com.renvonix.design;
using com.renvonix.drawing;
using com.renvonix.executive;
using com.renvonix.constraint;
using com.renvonix.executive.locale;

namespace com.renvonix.engineering
{
    public class AtomFileCompatabilityVisitor : BaseFileCompatabilityVisitor
    {
        /// <summary>
        /// Nothing in this class clears the list, so visiting a second workspace with the same
        /// instance adds to the names already gathered from the first.
        /// </summary>
        Sequence inCompatibleFeatureList = new Array();

        public AtomFileCompatabilityVisitor()
        {

        }

        public override void visit(IDesignWorkspace workspace)
        {
            IDesign design = workspace.OwnedDesign;
            // A design that is neither a part nor an assembly falls through both branches and
            // records nothing.
            if (design is IDesignPart)
            {
                IDesignPart model = (IDesignPart)design;
                // The cast gives model the static type IDesignPart, which makes overload
                // resolution call visit(IDesignPart) rather than this method again.
                visit(model);
            }
            else if (design is IDesignAssembly)
            {
                IDesignAssembly model = (IDesignAssembly)design;
                visit(model);
            }
        }

        public override void visit(IDesignPart designPart)
        {
            // No PartFearue is avalibale in Atom license
            isPartFeatureAvalibale(designPart);

            // These checks run after the state scan. Since duplicates are dropped, a surface found
            // by both the state scan and the surface-body check is listed once, at the position of
            // the first detection.
            isSurfaceAvailableInPart(designPart);
            isRedLinesAvailableInPart(designPart);
            isConfigurationsAvailableInPart(designPart);
        }

        public override void visit(IDesignAssembly designAssembly)
        {
            // No Assembly Features is avalibale in Atom license
            isAssemlyFeatureAvalibale(designAssembly);

            // The assembly checks cover features and redlines, then configurations, then matings,
            // so names appear in that order.
            isRedLinesAvailableInAssembly(designAssembly);
            isConfigurationsAvailableInAssembly(designAssembly);
            isAssemblyConstraintAvalibale(designAssembly);
        }

        public override void visit(IDrawingWorkspace workspace)
        {
            // No DrawingAnnotaion is avalibale in Atom license
            isDrawingHasAnnotaion(workspace);

            // No BOMView is avalibale in Atom license
            isBOMAvailableInDrawing(workspace);

            // No Drawing Views are avalibale in Atom license
            isDrawingHasViews(workspace);

            // No Redline avalibale in Atom
            isRedLinesAvailableInDrawing(workspace);
        }

        public void isRedLinesAvailableInDrawing(IDrawingWorkspace workspace)
        {
            Sequence sheets = workspace.OwnedDrawing.Sheets;
            // A null or empty sheet sequence adds nothing and skips the loop.
            if (sheets != null && sheets.size() > 0)
            {
                for (int i = 0; i < sheets.size(); i++)
                {
                    IDrawingSheet drawingSheet = (IDrawingSheet)sheets.at(i);
                    // Every sheet that holds redlines tries to add the same name, and
                    // deduplication keeps a single entry. For example, 3 sheets with redlines
                    // still give one name.
                    if (drawingSheet.RedlineHolders != null && drawingSheet.RedlineHolders.size() > 0)
                    {
                        addInCompatibleFeatureInList(getContextMenuText("REDLINE_TOOLBAR"));
                    }
                }
            }
        }

        private void addInCompatibleFeatureInList(string feature)
        {
            // The contains test keeps each name once in the list. Different resource ids that give
            // the same localized text also collapse into one entry.
            if (inCompatibleFeatureList != null && !inCompatibleFeatureList.contains(feature))
            {
                inCompatibleFeatureList.add(feature);
            }
        }

        public bool isDrawingAvailable(IEngineeringWorkspace workspace)
        {
            // The workspace argument is not read, and the result is the constant set here.
            bool isDrawingCompatible = true;

            return isDrawingCompatible;
        }
        private void isDrawingHasViews(IEngineeringWorkspace workspace)
        {
            // The cast assumes a drawing workspace. In this class the method is only called from
            // visit(IDrawingWorkspace).
            Sequence drawingViews = ((IDrawingWorkspace)workspace).OwnedDrawing.DrawingViews;
            if (drawingViews != null && drawingViews.size() > 0)
            {
                for (int i = 0; i < drawingViews.size(); i++)
                {
                    ISheetInhabitant inhabitant = (ISheetInhabitant)drawingViews.at(i);

                    // Only detail views add a name. Every other kind of drawing view in the
                    // sequence is passed over.
                    if (inhabitant is IDetailView)
                    {
                        IDetailView model = (IDetailView)inhabitant;

                        // Detail View is not avalibale in Atom license
                        addInCompatibleFeatureInList(getContextMenuText("DLG_PROPERTIES_DETAIL_VIEW"));
                    }
                }
            }
        }

        private void isBOMAvailableInDrawing(IEngineeringWorkspace workspace)
        {
            // The same cast assumption as for drawing views applies. A null or empty BOM view
            // sequence adds nothing.
            Sequence bomViews = ((IDrawingWorkspace)workspace).OwnedDrawing.BOMViews;
            if (bomViews != null && bomViews.size() > 0)
            {
                for (int i = 0; i < bomViews.size(); i++)
                {
                    // Each BOM view adds its own name instead of a resource string, so two BOM
                    // views with different names give two entries.
                    IBOMView bomView = (IBOMView)bomViews.at(i);

                    // BOM View is not avalibale in Atom license
                    addInCompatibleFeatureInList((bomView).getName());
                }
            }
        }



        private void isDrawingHasAnnotaion(IEngineeringWorkspace workspace)
        {
            // Unlike the redline check, this loop does not test the sheet sequence for null before
            // calling size().
            Sequence sheets = ((IDrawingWorkspace)workspace).OwnedDrawing.Sheets;
            for (int i = 0; i < sheets.size(); i++)
            {
                IDrawingSheet sheet = (IDrawingSheet)sheets.at(i);
                // Each annotation is matched by the first type test in the chain that succeeds, so
                // it adds at most one name.
                foreach (IAnnotationHolder holder in sheet.AllAnnotationHolders)
                {
                    if (holder.Annotation is DatumAnnotation)
                    {
                        // Annotation is not avalibale in Atom license
                        addInCompatibleFeatureInList(getContextMenuText("INSERT_DATUM"));
                    }
                    else if (holder.Annotation is DatumTargetAnnotation)
                    {
                        // Annotation is not avalibale in Atom license
                        addInCompatibleFeatureInList(getContextMenuText("INSERT_DATUM_TARGET"));
                    }
                    else if (holder.Annotation is DetailViewAnnotation)
                    {
                        // Annotation is not avalibale in Atom license
                        addInCompatibleFeatureInList(getContextMenuText("DETAIL_VIEW"));
                    }
                    else if (holder.Annotation is PartialViewAnnotation)
                    {
                        // Annotation is not avalibale in Atom license
                        addInCompatibleFeatureInList(getContextMenuText("CMD_PARTIAL_VIEW"));
                    }
                    else if (holder.Annotation is DimensionAnnotation)
                    {
                        // ChamferDimensionAnnotation derives from DimensionAnnotation, so chamfer
                        // dimensions land in this branch and are singled out by the nested test. A
                        // plain dimension adds nothing.
                        DimensionAnnotation model = (DimensionAnnotation)holder.Annotation;

                        // Dimension Annotation is avalibale in Atom license
                        if (model is ChamferDimensionAnnotation)
                        {
                            // Chamfer Dimension Annotation is not avalibale in Atom license
                            addInCompatibleFeatureInList(getContextMenuText("SKETCH_CHAMFER_DIMENSION_DRW"));
                        }
                    }
                    else if (holder.Annotation is FinishAnnotation)
                    {
                        // Annotation is not avalibale in Atom license
                        addInCompatibleFeatureInList(getContextMenuText("INSERT_FINISH"));
                    }
                    else if (holder.Annotation is GDTAnnotation)
                    {
                        // Annotation is not avalibale in Atom license
                        addInCompatibleFeatureInList(getContextMenuText("THEORETICAL_INTERSECTIONS"));
                    }
                    else if (holder.Annotation is EdgeToleranceAnnotation)
                    {
                        // Annotation is not avalibale in Atom license
                        addInCompatibleFeatureInList(getContextMenuText("INSERT_EDGE_TOLERANCE"));
                    }
                    else if (holder.Annotation is WeldAnnotation)
                    {
                        // Annotation is not avalibale in Atom license
                        addInCompatibleFeatureInList(getContextMenuText("INSERT_WELD"));
                    }
                    else if (holder.Annotation is CalloutAnnotation)
                    {
                        // Annotation is not avalibale in Atom license
                        addInCompatibleFeatureInList(getContextMenuText("INSERT_CALLOUT"));
                    }
                    else if (holder.Annotation is BrokenOutSectionAnnotation)
                    {
                        // Annotation is not avalibale in Atom license
                        addInCompatibleFeatureInList(getContextMenuText("DLG_BROKEN_OUT_SECTION_TITLE"));
                    }
                }
            }
        }

        /// <summary>
        /// parseResourceString keeps the piece of the localized text after the first '~' and before
        /// any second one. For example, "A~B~C" gives "B", "A~B" gives "B", "A" gives "A", and a
        /// null lookup gives "".
        /// </summary>
        private string getContextMenuText(string resourceId)
        {
            string contextMenu = LString.getLocalizedString(resourceId);
            return parseResourceString(contextMenu);
        }

        private void isPartFeatureAvalibale(IDesignPart designPart)
        {
            // States are scanned in order. Because the tests form one if/else chain, each state's
            // operation adds at most one name, and the first matching interface wins.
            Sequence partsStates = designPart.getStates();
            for (int i = 0; i < partsStates.size(); i++)
            {
                IDesignPartState partState = (IDesignPartState)partsStates.at(i);
                if (partState.Operation is IHoleOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("HOLE"));
                }
                else if (partState.Operation is IExtrudeSketchOperation)
                {
                    IExtrudeSketchOperation model = (IExtrudeSketchOperation)partState.Operation;

                    //Add Boss
                    if (model.Operator.operationCode == BooleanOperatorCodes.ADD)
                    {
                        if (model.Thin)
                        {
                            addInCompatibleFeatureInList(getContextMenuText("Extrude_Thin_Boss"));
                        }
                    }
                    //Cut Boss
                    else if (model.Operator.operationCode == BooleanOperatorCodes.SUBTRACT)
                    {
                        if (model.Thin)
                        {
                            addInCompatibleFeatureInList(getContextMenuText("Extrude_Thin_Cut"));
                        }
                    }

                }
                else if (partState.Operation is IRevolveSketchOperation)
                {
                    IRevolveSketchOperation model = (IRevolveSketchOperation)partState.Operation;

                    //Add Boss
                    if (model.Operator.operationCode == BooleanOperatorCodes.ADD)
                    {
                        if (model.Thin)
                        {
                            addInCompatibleFeatureInList(getContextMenuText("Revolve_Thin_Boss"));
                        }
                    }
                    //Cut Boss
                    else if (model.Operator.operationCode == BooleanOperatorCodes.SUBTRACT)
                    {
                        if (model.Thin)
                        {
                            addInCompatibleFeatureInList(getContextMenuText("Revolve_Thin_Cut"));
                        }
                    }

                }
                else if (partState.Operation is ISweepSketchOperation)
                {
                    ISweepSketchOperation model = (ISweepSketchOperation)partState.Operation;

                    //Add Boss
                    if (model.Operator.operationCode == BooleanOperatorCodes.ADD)
                    {
                        if (model.Thin)
                        {
                            addInCompatibleFeatureInList(getContextMenuText("Sweep_Thin_Boss"));
                        }
                    }
                    //Cut Boss
                    else if (model.Operator.operationCode == BooleanOperatorCodes.SUBTRACT)
                    {
                        if (model.Thin)
                        {
                            addInCompatibleFeatureInList(getContextMenuText("Sweep_Thin_Cut"));
                        }
                    }
                }
                else if (partState.Operation is IExternalCosmeticThreadOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("RENVONIX_EXTERNAL_THREAD"));
                }
                else if (partState.Operation is IChamferVertexOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("DLG_CHAMFER_VERTEX"));
                }
                else if (partState.Operation is IPathPatternOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("PATTERN_ALONG_PATH"));
                }
                else if (partState.Operation is ITopologyCircularPatternOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("Topology_Circular_Pattern"));
                }
                else if (partState.Operation is ITopologyLinearPatternOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("Topology_Linear_Pattern"));
                }
                else if (partState.Operation is IDraftOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("DLG_DraftPage_456"));
                }
                else if (partState.Operation is ITrimModelOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("CMD_TRIM_MODEL"));
                }

                else if (partState.Operation is IThickenSurfaceOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("CMD_THICKEN_SURFACE"));
                }
                else if (partState.Operation is IDesignBooleanOperation)
                {
                    IDesignBooleanOperation model = (IDesignBooleanOperation)partState.Operation;

                    //Unite
                    if (model.Operator.operationCode == BooleanOperatorCodes.ADD)
                    {
                        addInCompatibleFeatureInList(getContextMenuText("CMD_BOOLEAN_UNITE"));
                    }
                    //Subtract
                    else if (model.Operator.operationCode == BooleanOperatorCodes.SUBTRACT)
                    {
                        addInCompatibleFeatureInList(getContextMenuText("CMD_BOOLEAN_SUBTRACT"));
                    }
                    //Intersect
                    else if (model.Operator.operationCode == BooleanOperatorCodes.INTERSECT)
                    {
                        addInCompatibleFeatureInList(getContextMenuText("CMD_BOOLEAN_INTERSECT"));
                    }
                }
                else if (partState.Operation is IInsertSurfaceOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("DLG_InsertSurface_Title"));
                }
                else if (partState.Operation is IBaseCatalogFeatureOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("MENU_CATALOG_FEATURE"));

                }
                else if (partState.Operation is IMoveFaceOperation)
                {

                    addInCompatibleFeatureInList(getContextMenuText("LOPMOVE_FACE"));

                }
                else if (partState.Operation is IOffsetFaceOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("LOPOFFSET_FACE"));

                }
                else if (partState.Operation is IRemoveFaceOperation)
                {

                    addInCompatibleFeatureInList(getContextMenuText("LopRemoveFace"));
                }
                else if (partState.Operation is IDeleteLumpsOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("CMD_REMOVE_LUMPS"));
                }
                else if (partState.Operation is IDeleteFaceOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("CMD_DELETE_FACE"));
                }
                else if (partState.Operation is IEmbossOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("CMD_EMBOSS"));
                }
                else if (partState.Operation is IEmbossProjectionOperation)
                {
                    addInCompatibleFeatureInList(getContextMenuText("CMD_EMBOSS_PROJECTION"));
                }

            }
        }

        private void isAssemlyFeatureAvalibale(IDesignAssembly designAssembly)
        {
            // Unlike the part scan, the hole and extrude tests here are two separate if statements
            // rather than one else chain.
            Sequence partsStates = designAssembly.getStates();
            for (int i = 0; i < partsStates.size(); i++)
            {
                IDesignAssemblyState assemblyState = (IDesignAssemblyState)partsStates.at(i);
                if (assemblyState.Operation is IHoleOperation)
                {
                    // Hole Feature is not avalibale in Atom license
                    addInCompatibleFeatureInList(getContextMenuText("HOLE"));
                }


                if (assemblyState.Operation is IExtrudeSketchOperation)
                {
                    IExtrudeSketchOperation model1 = (IExtrudeSketchOperation)assemblyState.Operation;
                    //Cut Boss
                    if (model1.Operator.operationCode == BooleanOperatorCodes.SUBTRACT)
                    {
                        addInCompatibleFeatureInList(getContextMenuText("THIN_CUT_EXTRUDE"));
                    }
                }
            }
        }

        private void isAssemblyConstraintAvalibale(IDesignAssembly designAssembly)
        {
            // The matings are walked with the container's own iterator. Elements that are not
            // IDesignMating, and matings whose operation is not IDesignMateOperation, are skipped.
            var matingsEnumerator = designAssembly.Matings.start();
            while (!matingsEnumerator.atEnd())
            {
                var element = matingsEnumerator.nextElement();
                IDesignMating localMating = element as IDesignMating;
                if (localMating != null)
                {
                    IDesignMateOperation operation = localMating.Operation as IDesignMateOperation;
                    if (operation != null)
                    {
                        // The type tests form an if/else chain, so each mate adds at most one
                        // type-specific name. These names are the full localized strings and do
                        // not go through parseResourceString.
                        if (operation is IRayCoincidentMateOperation || operation is IRayDistanceMateOperation)
                        {
                            // Fastener constraints are not avalibale in Atom license
                            addInCompatibleFeatureInList(LString.getLocalizedString("ATOM_NO_FASTENER_ASSM_CONSTRAINTS"));
                        }
                        else if (operation is IGearMateOperation)
                        {
                            // Gear constraints are not avalibale in Atom license
                            addInCompatibleFeatureInList(LString.getLocalizedString("ATOM_NO_GEAR_ASSM_CONSTRAINTS"));
                        }
                        else if (operation is IRackMateOperation)
                        {
                            // Rack and Pinion constraints are not avalibale in Atom license
                            addInCompatibleFeatureInList(LString.getLocalizedString("ATOM_NO_RACK_ASSM_CONSTRAINTS"));
                        }
                        else if (operation is IScrewMateOperation)
                        {
                            // Screw constraints are not avalibale in Atom license
                            addInCompatibleFeatureInList(LString.getLocalizedString("ATOM_NO_SCREW_ASSM_CONSTRAINTS"));
                        }

                        // The bound check runs for every mate operation, so one mate can add both
                        // a type-specific name and the bounded name. For example, a gear mate with
                        // a LessThanOrEqual bound adds both.
                        ConstraintBoundTypeXYZ boundType = operation.BoundType;
                        switch (boundType)
                        {
                            // Any bound type other than these three adds nothing.
                            case ConstraintBoundTypeXYZ.Bounded:
                            case ConstraintBoundTypeXYZ.GreaterThanOrEqual:
                            case ConstraintBoundTypeXYZ.LessThanOrEqual:
                                {
                                    // Bounded constraints are not avalibale in Atom license
                                    addInCompatibleFeatureInList(LString.getLocalizedString("ATOM_NO_BOUNDED_ASSM_CONSTRAINTS"));
                                }
                                break;
                        }
                    }
                }
            }
        }

        private void isAssemlyHasSheelMetalPartAvalibale(IDesignAssembly designAssembly)
        {
            Sequence inclusions = designAssembly.Inclusions;
            // Each inclusion whose version item type equals the sheet-metal type tries to add the
            // name. Deduplication keeps one entry however many such parts are included.
            for (int i = 0; i < inclusions.size(); i++)
            {
                IDesignInclusion inclusion = (IDesignInclusion)inclusions.at(i);
                if (inclusion.Version.ItemType.Equals(com.renvonix.repository.RepositoryReference.TYPE_SHEET_METAL))
                {
                    // Sheet metal parts are not avalibale in Atom license
                    addInCompatibleFeatureInList(getContextMenuText("DOM_SHEET_METAL"));
                }
            }
        }

        IDesign getOwnedDesign(IDesign design)
        {
            return design;
        }

        private void isSurfaceAvailableInPart(IDesignPart designPart)
        {
            // Surface bodies are only looked up for the active configuration. A part without an
            // active configuration adds nothing here.
            var activeConfiguration = designPart.ActiveConfiguration;
            if (activeConfiguration != null)
            {
                var id = activeConfiguration.Id;
                var surfaceBodyList = designPart.getSurfaceBodiesForConfiguration(id);
                // This uses the same resource id as the insert-surface operation in the state
                // scan, so finding surfaces in both places still yields one entry.
                if (surfaceBodyList != null && surfaceBodyList.Count > 0)
                {
                    addInCompatibleFeatureInList(getContextMenuText("DLG_InsertSurface_Title"));
                }
            }
        }

        private void isRedLinesAvailableInPart(IDesignPart designPart)
        {
            // A null or empty redline sequence adds nothing. This uses the same name as the
            // drawing redline check.
            Sequence redlineHolders = designPart.RedlineHolders;
            if (redlineHolders != null && redlineHolders.size() > 0)
            {
                addInCompatibleFeatureInList(getContextMenuText("REDLINE_TOOLBAR"));
            }
        }

        private void isRedLinesAvailableInAssembly(IDesignAssembly assembly)
        {
            Sequence redlineHolders = assembly.RedlineHolders;
            if (redlineHolders != null && redlineHolders.size() > 0)
            {
                addInCompatibleFeatureInList(getContextMenuText("REDLINE_TOOLBAR"));
            }
        }

        private void isConfigurationsAvailableInPart(IDesignPart designPart)
        {
            Sequence configurations = designPart.getConfigurations(true);
            // Only the entries after index 0 are counted. For example, 3 configurations make two
            // add attempts for the same name, which leaves one entry, while a single configuration
            // adds none.
            if (configurations != null && configurations.size() > 1)
            {
                for (int i = 0; i < configurations.size(); i++)
                {
                    if (i != 0)
                    {
                        IDesignPartConfiguration config = (IDesignPartConfiguration)configurations.at(i);
                        addInCompatibleFeatureInList(getContextMenuText("RENVONIX_CONFIGURATION"));
                    }
                }
            }
        }

        private void isConfigurationsAvailableInAssembly(IDesignAssembly assembly)
        {
            // This has the same outcome as the part check: more than one configuration adds the
            // name once, without a loop.
            Sequence configurations = assembly.getConfigurations(true);
            if (configurations != null && configurations.size() > 1)
            {
                addInCompatibleFeatureInList(getContextMenuText("RENVONIX_CONFIGURATION"));
            }
        }

        public Sequence InCompatibleFeatures
        {
            // Callers receive the field itself, so a change made through this property changes the
            // visitor's own list.
            get { return inCompatibleFeatureList; }
        }
    }
}
