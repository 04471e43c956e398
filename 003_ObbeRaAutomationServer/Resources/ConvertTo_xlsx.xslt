<?xml version="1.0" encoding="utf-8"?>
<!-- Document/Line/Item rows as the worksheet part of an xlsx package (SpreadsheetML 2006),
     every cell an inline string. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns="http://schemas.openxmlformats.org/spreadsheetml/2006/main">
	<xsl:output method="xml" indent="yes" standalone="yes"/>
	<xsl:template match="/">
		<worksheet>
			<sheetData>
				<xsl:for-each select="Document/Line">
					<row r="{position()}">
						<xsl:for-each select="Item">
							<c t="inlineStr"><is><t><xsl:value-of select="."/></t></is></c>
						</xsl:for-each>
					</row>
				</xsl:for-each>
			</sheetData>
		</worksheet>
	</xsl:template>
</xsl:stylesheet>
